/*
 * Copies the float field into a named shader property on this object's own material each frame;
 * the property name is resolved to an ID once in Start.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class ShaderFloatAnimator : MonoBehaviour
{
    public string _shaderVariable;
    public float _value;

    private Material _material;
    private int _shaderVariableId;

    void Start()
    {
        Renderer renderer = GetComponent<Renderer>();
        _material = renderer.material;
        _shaderVariableId = Shader.PropertyToID(_shaderVariable);
    }

    void Update()
    {
        _material.SetFloat(_shaderVariableId, _value);
    }
}
