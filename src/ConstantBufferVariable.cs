/*
 * Holds the four values passed to a compute shader, and Apply sets each one on the shader under
 * the same name as its field.
 */
using UnityEngine;

internal class ConstantBufferVariable
{
	public int FrameIndex;
	public Vector2 FrameOffset;
	public float GrainStrange;
	public float VignetteStrange;

	public static void Apply(ComputeShader shader, ConstantBufferVariable buffer)
	{
		shader.SetInt ("FrameIndex", buffer.FrameIndex);
		shader.SetVector ("FrameOffset", buffer.FrameOffset);
		shader.SetFloat ("GrainStrange", buffer.GrainStrange);
		shader.SetFloat ("VignetteStrange", buffer.VignetteStrange);
	}
}
