using System;

public delegate void ConnectCallBack();

/// <summary>
/// What to do once the connection that a request needs is made (mToDo: send the request), and what
/// to do when it can't be made (mFailToDo). NetworkManager runs one of them on the main thread.
/// </summary>
[Serializable]
public class ConnectToDo
{
	public ConnectCallBack mToDo;

	public ConnectCallBack mFailToDo;
}
