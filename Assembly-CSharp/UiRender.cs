using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The GUI state that controls change while they draw: a stack of GUI.matrix so that a control's
/// rotation and scale end with it, and texture drawing by pixel source rects.
/// </summary>
public class UiRender
{
	private static Stack<Matrix4x4> mStateStack = new Stack<Matrix4x4>();

	public static void PushState()
	{
		mStateStack.Push(GUI.matrix);
	}

	public static void PopState()
	{
		GUI.matrix = mStateStack.Pop();
	}

	public static void RotateAroundPivot(float angle, Vector2 pivot)
	{
		GUIUtility.RotateAroundPivot(angle, pivot);
	}

	/// <summary>
	/// Scales what is drawn after it around the pivot (a point of the layout).
	/// </summary>
	public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot)
	{
		Matrix4x4 scaleMatrix = Matrix4x4.Scale(new Vector3(scale.x, scale.y, 1f));
		scaleMatrix.m03 = pivot.x * (1f - scale.x);
		scaleMatrix.m13 = pivot.y * (1f - scale.y);
		GUI.matrix = scaleMatrix * GUI.matrix;
	}

	/// <summary>
	/// Draws the part of the texture given by source (pixels, top-left origin) into position.
	/// </summary>
	public static void DrawTexture(Rect position, Texture texture, Rect source, bool alphaBlend)
	{
		Rect texCoords = new Rect(source.x / texture.width, 1f - (source.y + source.height) / texture.height,
			source.width / texture.width, source.height / texture.height);
		GUI.DrawTextureWithTexCoords(position, texture, texCoords, alphaBlend);
	}
}
