using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Holds one instance of every tag object kind that names a tag (the TO* classes set mTag in their
/// constructors), keyed by tag; finds their objects when a scene begins and updates them each frame.
/// </summary>
[Serializable]
public class TagObjectManager : Singleton<TagObjectManager>
{
	private Dictionary<string, TagObject> mTagObjects = new Dictionary<string, TagObject>();

	public TagObjectManager()
	{
		foreach (Type type in typeof(TagObject).Assembly.GetTypes())
		{
			if (!type.IsSubclassOf(typeof(TagObject)) || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null)
			{
				continue;
			}
			TagObject tagObject = (TagObject)Activator.CreateInstance(type);
			if (!string.IsNullOrEmpty(tagObject.GetTag()))
			{
				mTagObjects[tagObject.GetTag()] = tagObject;
			}
		}
	}

	virtual public void Initialize()
	{
		foreach (TagObject tagObject in mTagObjects.Values)
		{
			tagObject.Initialize();
		}
	}

	virtual public void Terminate()
	{
		foreach (TagObject tagObject in mTagObjects.Values)
		{
			tagObject.Terminate();
		}
	}

	virtual public void Update(float deltaTime)
	{
		foreach (TagObject tagObject in mTagObjects.Values)
		{
			tagObject.Update(deltaTime);
		}
	}

	virtual public TagObject GetTagObject(string tag)
	{
		TagObject tagObject = null;
		mTagObjects.TryGetValue(tag, out tagObject);
		return tagObject;
	}
}
