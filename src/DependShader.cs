/*
 * Holds an inspector-set array of shader references on a GameObject.
 */
using UnityEngine;

public class DependShader : MonoBehaviour {
    public Shader[] list;

}
