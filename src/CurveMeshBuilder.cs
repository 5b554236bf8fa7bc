/*
 * Turns a list of 2D points into a strip of quads. Each node yields a left and a right vertex,
 * offset perpendicular to the local direction, with z taken from the matching height, and V
 * coordinates grow with distance travelled. Callers fill the lists with ClearNodes, AddNode and
 * AddHeight, then call BuildMesh, which replaces the MeshFilter's mesh on every call. Awake makes
 * sure a MeshFilter exists, so BuildMesh depends on Awake having run. Update only scrolls the
 * texture.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds a flat strip mesh of the given width through the added nodes (x, y in the mesh plane),
/// each at its added height (z). One texture length covers lenPercent units along the strip; with
/// Test on, the texture scrolls along it by Speed per second.
/// </summary>
public class CurveMeshBuilder : MonoBehaviour
{
    public float width = 0.1f;
    public float lenPercent = 1f;
    public float Speed = 1f;
    public bool Test;

    /// <summary>
    /// nodes and heights are parallel lists filled separately. heights may be shorter, and a
    /// missing height counts as 0.
    /// </summary>
    private List<Vector2> nodes = new List<Vector2>();
    private List<float> heights = new List<float>();
    private float offset;

    void Awake()
    {
        if (GetComponent<MeshFilter>() == null)
        {
            gameObject.AddComponent<MeshFilter>();
        }
        if (GetComponent<MeshRenderer>() == null)
        {
            gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Transparent"));
        }
    }

    void Update()
    {
        if (Test)
        {
            offset += Speed * Time.deltaTime;
            // Uses material, not sharedMaterial, so only this renderer's copy scrolls; offset
            // keeps growing without wrapping.
            GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0, offset));
        }
    }

    public void ClearNodes()
    {
        nodes.Clear();
        heights.Clear();
    }

    public void AddNode(Vector2 node)
    {
        nodes.Add(node);
    }

    public void AddHeight(float height)
    {
        heights.Add(height);
    }

    public void BuildMesh()
    {
        int count = nodes.Count;
        Mesh mesh = new Mesh();
        if (count >= 2)
        {
            Vector3[] vertices = new Vector3[count * 2];
            Vector2[] uv = new Vector2[count * 2];
            int[] triangles = new int[(count - 1) * 6];
            float along = 0;
            for (int i = 0; i < count; i++)
            {
                // A central difference: inner nodes take the direction from the previous to the
                // next node, and the ends use their single neighbour. For (0,0),(1,0),(2,1), node
                // 1 gets (2,1).
                Vector2 dir = nodes[i == count - 1 ? i : i + 1] - nodes[i == 0 ? 0 : i - 1];
                float len = dir.magnitude;
                // The unit direction rotated 90° left, scaled to half the width. For dir (1,0) and
                // width 0.1 this gives (0,0.05). If neighbours coincide, len is 0 and both
                // vertices collapse onto the node.
                Vector2 side = len > 0 ? new Vector2(-dir.y / len, dir.x / len) * (width / 2) : Vector2.zero;
                float h = i < heights.Count ? heights[i] : 0;
                if (i > 0)
                {
                    along += (nodes[i] - nodes[i - 1]).magnitude;
                }
                Vector2 left = nodes[i] + side;
                Vector2 right = nodes[i] - side;
                vertices[i * 2] = new Vector3(left.x, left.y, h);
                vertices[i * 2 + 1] = new Vector3(right.x, right.y, h);
                // along is the summed segment length so far. With lenPercent 2, a node 3 units
                // along gets V 1.5; a lenPercent of 0 uses the distance unscaled.
                float v = lenPercent != 0 ? along / lenPercent : along;
                uv[i * 2] = new Vector2(0, v);
                uv[i * 2 + 1] = new Vector2(1, v);
            }
            for (int i = 0; i < count - 1; i++)
            {
                // Segment i joins vertices a and a+1 (node i) with a+2 and a+3 (node i+1) as two
                // triangles.
                int t = i * 6, a = i * 2;
                triangles[t] = a;
                triangles[t + 1] = a + 2;
                triangles[t + 2] = a + 1;
                triangles[t + 3] = a + 1;
                triangles[t + 4] = a + 2;
                triangles[t + 5] = a + 3;
            }
            mesh.vertices = vertices;
            mesh.uv = uv;
            mesh.triangles = triangles;
        }
        // With fewer than two nodes, the new mesh stays empty, so the strip disappears.
        GetComponent<MeshFilter>().mesh = mesh;
    }
}
