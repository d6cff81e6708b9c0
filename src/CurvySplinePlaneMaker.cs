/*
 * Builds a flat polygon mesh from the spline, with one vertex per sampled TF and faces arranged as
 * a fan from the first vertex. UVs are a planar projection of x and z, scaled by textureUnitSize
 * and shifted by textureUVOffset. The Front and Back flags each add the fan in one winding, so
 * either side or both can face the camera.
 */
using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;

public class CurvySplinePlaneMaker : CurvySplineMeshMaker
{
    [ContextMenu("UpdateMesh")]
    public override void UpdateMesh()
    {
        // Nothing can be built without both a filter and a spline.
        if (targetMeshFilter == null || targetCurvySpline == null)
        {
            return;
        }

        Mesh tempMesh = new Mesh();
        // On a sampling error an empty mesh is still assigned, which clears the old geometry and
        // sets the info to 0 verts.
        if (GetSegmentPointTfWithCheckError(targetCurvySpline, ref meshSegmentPointTfs, Extrusion,
            ref ExtrusionParameter, FromTF, ToTF))
        {
            SetMesh(tempMesh);
            base.UpdateMesh();
            return;
        }
        
        int pointCount = meshSegmentPointTfs.Count;
        Vector3[] vertices = new Vector3[pointCount];

        Vector2[] uv = new Vector2[vertices.Length];
        Vector4[] tangents = new Vector4[vertices.Length];
        Vector4 tangent = new Vector4(1f, 0f, 0f, 1f);

        Vector3[] normals = new Vector3[vertices.Length];
        Vector3 normal = new Vector3(0f, 1f, 0f);
        // Every normal points along +Y and every tangent along +X, matching a plane lying in XZ.
        for (int j = 0; j < vertices.Length; j++)
        {
            vertices[j] = Interpolate(targetCurvySpline, meshSegmentPointTfs[j], useWorldPosition);
            uv[j] = new Vector2(vertices[j].x / textureUnitSize.x, 
                                vertices[j].z / textureUnitSize.y)+textureUVOffset;
            tangents[j] = tangent;
            normals[j] = normal;
        }

        List<int> triangles = new List<int>();
        if ((normalDirection & NormalDirection.Front) != 0)
        {
            // Fan triangulation: n points give n-2 triangles (0, k+1, k+2). Example: 5 points give
            // 3 triangles.
            int[] frontTriangles = new int[(vertices.Length - 2) * 3];
            for (int k = 0; k < vertices.Length - 2; k++)
            {
                frontTriangles[k * 3] = 0;
                frontTriangles[k * 3 + 1] = k + 1;
                frontTriangles[k * 3 + 2] = k + 2;
            }

            triangles.AddRange(frontTriangles);
        }

        if ((normalDirection & NormalDirection.Back) != 0)
        {
            int[] backTriangles = new int[(vertices.Length - 2) * 3];
            for (int l = 0; l < vertices.Length - 2; l++)
            {
                // The same fan with its vertex order reversed, so it faces the opposite side.
                backTriangles[l * 3] = l + 2;
                backTriangles[l * 3 + 1] = l + 1;
                backTriangles[l * 3 + 2] = 0;
            }

            triangles.AddRange(backTriangles);
        }

        tempMesh.vertices = vertices;
        tempMesh.uv = uv;
        tempMesh.tangents = tangents;
        tempMesh.triangles = triangles.ToArray();
        tempMesh.normals = normals;
        SetMesh(tempMesh);
        base.UpdateMesh();
    }
}
