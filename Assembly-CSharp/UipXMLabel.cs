/*
 * UI page whose only child control is the mText label.
 */
using UnityEngine;

[System.Serializable]
public class UipXMLabel : UiPage {
	public UIXMLabel mText;
	public override void CreateChild() {
		// add childs
		AddControl(mText);
	}
	public override void Main () {}
}
