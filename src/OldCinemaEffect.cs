using UnityEngine;

/// <summary>
/// The camera's old-film effect. Each frame it fills the constant buffer from its strengths and hands
/// it to the compute shader, which draws the vignette, grain and jitter.
/// </summary>
public class OldCinemaEffect : MonoBehaviour
{
    public ComputeShader _shader;
    public float VignetteStrange;
    public float GrainStrange;
    public float JitterStrange;
    private ConstantBufferVariable _buffer = new ConstantBufferVariable();

    void Update()
    {
        _buffer.FrameIndex++;
        // The image shakes by a random offset of at most JitterStrange on each axis.
        _buffer.FrameOffset = new Vector2(Random.Range(-JitterStrange, JitterStrange), Random.Range(-JitterStrange, JitterStrange));
        _buffer.GrainStrange = GrainStrange;
        _buffer.VignetteStrange = VignetteStrange;
        ConstantBufferVariable.Apply(_shader, _buffer);
    }
}
