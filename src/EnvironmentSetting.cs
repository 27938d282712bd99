/*
 * Publishes height-fog settings and a lighting map to every shader as globals once at Start. Each
 * frame it then passes the combined projection-and-view matrix of the Camera on the same
 * GameObject, so shaders can map world positions into that camera's space.
 */
using UnityEngine;

public class EnvironmentSetting : MonoBehaviour {
    public Texture Lightingmap;
	public Color HeightFogColor = Color.grey;
	public float HeightFogMin;
	public float HeightFogMax = 10.0f;

	void Start () {
        Shader.SetGlobalColor("_HeightFogColor", HeightFogColor);
        Shader.SetGlobalFloat("_HeightFogMin", HeightFogMin);
        Shader.SetGlobalFloat("_HeightFogMax", HeightFogMax);
        Shader.SetGlobalTexture("_LightingMap", Lightingmap);
        orthoCamera = gameObject.GetComponent<Camera>();
        if (orthoCamera == null) {
            Debug.LogError("No ortho camera found! please check the OrthoLightingCamera setting!");
            return;
        }
    }

    protected Camera orthoCamera;
	void Update () {
        if (orthoCamera != null) {
			Matrix4x4 worldToCameraMatrix = orthoCamera.worldToCameraMatrix;
			// Passing false adjusts the projection for rendering to the screen rather than into a
			// render texture.
			Matrix4x4 gpuProjectionMatrix = GL.GetGPUProjectionMatrix (orthoCamera.projectionMatrix, false);
			Matrix4x4 lightingMat = gpuProjectionMatrix * worldToCameraMatrix;
            Shader.SetGlobalMatrix("_OrthoLightingMat", lightingMat);
        }
	}
}
