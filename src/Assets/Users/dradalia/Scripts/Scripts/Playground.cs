/*
 * Builds a flat sector of a square in the XZ plane on this object's MeshFilter. The sector is a
 * fan of five triangles around the origin, opening symmetrically about +Z by the given total
 * angle, and its outer points lie on a square of half-size Radius. SquareMesh fills fixed
 * seven-slot vertex, index and UV lists with the full square. It then overwrites slots depending
 * on which square edge the cut lands on, and uploads the result to the mesh. Start and Update are
 * empty, so the mesh only changes when SquareMesh is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class SquareMeshControl : MonoBehaviour
{
    private Mesh mesh;
    private List<Vector3> _Vertex = new List<Vector3>();
    private List<int> _Tri = new List<int>();
    private List<Vector2> _UV = new List<Vector2>();
    /// <summary>
    /// The SquareMesh parameters share these names and hide them inside the method, so the method
    /// uses its arguments, not these fields.
    /// </summary>
    public float Degree;
    public float Radius;

    // Draw a circle sector with degree. Define the Radius.
    public void SquareMesh(float Degree, float Radius)
    {
        // Needs a MeshFilter on the same GameObject.
        mesh = GetComponent<MeshFilter>().mesh;
        Vector3 Center = Vector3.zero;
        _Vertex.Clear();
        _Tri.Clear();
        _UV.Clear();
        // Slot layout: 0 center, 1 top-left, 2 bottom-left, 3 and 6 bottom-middle, 4 top-right, 5
        // bottom-right; the triangles below rely on this order.
        _Vertex.Add(Center);
        _Vertex.Add(Center + new Vector3(-1, 0, 1) * Radius);
        _Vertex.Add(Center + new Vector3(-1, 0, -1) * Radius);
        _Vertex.Add(Center + new Vector3(0, 0, -1) * Radius);
        _Vertex.Add(Center + new Vector3(1, 0, 1) * Radius);
        _Vertex.Add(Center + new Vector3(1, 0, -1) * Radius);
        _Vertex.Add(Center + new Vector3(0, 0, -1) * Radius);
        // Each triple fans from the center and is clockwise seen from +Y, so the faces point up.
        _Tri.Add(0);
        _Tri.Add(1);
        _Tri.Add(4);
        _Tri.Add(0);
        _Tri.Add(2);
        _Tri.Add(1);
        _Tri.Add(0);
        _Tri.Add(3);
        _Tri.Add(2);
        _Tri.Add(0);
        _Tri.Add(4);
        _Tri.Add(5);
        _Tri.Add(0);
        _Tri.Add(5);
        _Tri.Add(6);
        // UV is the vertex's x and z mapped from [-1,1] to [0,1] by 0.5 + 0.5 * v.
        _UV.Add(new Vector2(0.5f,0.5f));
        _UV.Add(new Vector2(0, 1));
        _UV.Add(new Vector2(0, 0));
        _UV.Add(new Vector2(0.5f, 0));
        _UV.Add(new Vector2(1, 1));
        _UV.Add(new Vector2(1, 0));
        _UV.Add(new Vector2(0.5f, 0));
        // From here Degree is the half-angle on each side of +Z; an input of 270 becomes 135.
        Degree = Mathf.Clamp(Degree * 0.5f, 0, 180);
        float Rad = Degree * Mathf.PI / 180;
        float Sin = Mathf.Sin(Rad);
        float Cos = Mathf.Cos(Rad);
        // Clamping to [-1,1] keeps the edge point on the square. At half-angle 60, tan 1.73 clamps
        // to 1 and Cot is 0.577, giving (±1, 0, 0.577).
        float tan = Mathf.Clamp(Sin / Cos, -1, 1);
        float Cot = Mathf.Clamp(Cos / Sin, -1, 1);
        // At exactly 90 and 180, float rounding of Cos and Sin would give wrong signs or huge
        // ratios, so the values are set directly.
        if (Degree == 90)
        {
            tan = 1;
            Cot = 0;
        }
        else if(Degree == 180)
        {
            tan = 0;
            Cot = -1;
        }
        else
        {
            tan = Mathf.Clamp(Sin / Cos, -1, 1);
            Cot = Mathf.Clamp(Cos / Sin, -1, 1);
        }
        // Beyond 90, Cos is negative and so is Sin/Cos; negating keeps the left point at negative
        // x. Half 120 gives tan 1 and Cot -0.577.
        if (Degree > 90)
        {
            tan = -tan;
        }
        // The cut is on the top edge, so every slot except 1 and 4 collapses to the center,
        // leaving the other triangles zero-area.
        if (Degree <= 45)
        {
            _Vertex[0] = Center;
            _Vertex[1] = Center + new Vector3(-tan, 0, Cot) * Radius;
            _Vertex[2] = Center;
            _Vertex[3] = Center;
            _Vertex[4] = Center + new Vector3(tan, 0, Cot) * Radius;
            _Vertex[5] = Center;
            _Vertex[6] = Center;
            _UV[0] = Vector2.one * 0.5f;
            _UV[1] = Vector2.one * 0.5f + new Vector2(-tan, Cot) * 0.5f;
            _UV[2] = Vector2.one * 0.5f;
            _UV[3] = Vector2.one * 0.5f;
            _UV[4] = Vector2.one * 0.5f + new Vector2(tan, Cot) * 0.5f;
            _UV[5] = Vector2.one * 0.5f;
            _UV[6] = Vector2.one * 0.5f;
        }
        else if (Degree <= 135)
        {
            // The cut is on the side edges, so the top corners stay and slots 2 and 5 take the cut
            // points.
            _Vertex[0] = Center;
            _Vertex[1] = Center + new Vector3(-1, 0 ,1) * Radius;
            _Vertex[2] = Center + new Vector3(-tan, 0, Cot) * Radius;
            _Vertex[3] = Center;
            _Vertex[4] = Center + new Vector3(1, 0, 1) * Radius;
            _Vertex[5] = Center + new Vector3(tan, 0, Cot) * Radius;
            _Vertex[6] = Center;
            _UV[0] = Vector2.one * 0.5f;
            _UV[1] = new Vector2(0, 1);
            _UV[2] = Vector2.one * 0.5f + new Vector2(-tan, Cot) * 0.5f;
            _UV[3] = Vector2.one * 0.5f;
            _UV[4] = new Vector2(1, 1);
            _UV[5] = Vector2.one * 0.5f + new Vector2(tan, Cot) * 0.5f;
            _UV[6] = Vector2.one * 0.5f;
        }
        else
        {
            // The cut is on the bottom edge; at 180, tan 0 and Cot -1 put slots 3 and 6 at
            // bottom-middle, closing the full square.
            _Vertex[0] = Center;
            _Vertex[1] = Center + new Vector3(-1, 0, 1) * Radius;
            _Vertex[2] = Center + new Vector3(-1, 0, -1) * Radius;
            _Vertex[3] = Center + new Vector3(-tan, 0, Cot) * Radius;
            _Vertex[4] = Center + new Vector3(1, 0, 1) * Radius;
            _Vertex[5] = Center + new Vector3(1, 0, -1) * Radius;
            _Vertex[6] = Center + new Vector3(tan, 0, Cot) * Radius;
            _UV[0] = Vector2.one * 0.5f;
            _UV[1] = new Vector2(0, 1);
            _UV[2] = new Vector2(0, 0);
            _UV[3] = Vector2.one * 0.5f + new Vector2(-tan, Cot) * 0.5f;
            _UV[4] = new Vector2(1, 1);
            _UV[5] = new Vector2(1, 0);
            _UV[6] = Vector2.one * 0.5f + new Vector2(tan, Cot) * 0.5f;
        }
        // Clearing first means the new arrays can be of any valid size. Normals are recalculated
        // after the triangles change.
        mesh.Clear();
        mesh.vertices = _Vertex.ToArray();
        mesh.triangles = _Tri.ToArray();
        mesh.uv = _UV.ToArray();
        mesh.Optimize();
        mesh.RecalculateNormals();
        
    }
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
}
