using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;

public class CurvySplinePlaneMaker : CurvySplineMeshMaker
{
    [ContextMenu("UpdateMesh")]
    public override void UpdateMesh()
    {
        if (targetMeshFilter == null || targetCurvySpline == null)
        {
            return;
        }

        Mesh tempMesh = new Mesh();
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
        for (int j = 0; j < vertices.Length; j++)
        {
            vertices[j] = Interpolate(targetCurvySpline, meshSegmentPointTfs[j], useWorldPosition);
            uv[j] = new Vector2(vertices[j].x / textureUnitSize.x, 
                                vertices[j].z / textureUnitSize.y)+textureUVOffset;
            tangents[j] = tangent;
            normals[j] = normal;
        }

        List<int> list = new List<int>();
        List<Vector3> list2 = new List<Vector3>();
        if ((normalDirection & NormalDirection.Front) != 0)
        {
            int[] array = new int[(vertices.Length - 2) * 3];
            for (int k = 0; k < vertices.Length - 2; k++)
            {
                array[k * 3] = 0;
                array[k * 3 + 1] = k + 1;
                array[k * 3 + 2] = k + 2;
            }

            list.AddRange(array);
        }

        if ((normalDirection & NormalDirection.Back) != 0)
        {
            int[] array2 = new int[(vertices.Length - 2) * 3];
            for (int l = 0; l < vertices.Length - 2; l++)
            {
                array2[l * 3] = l + 2;
                array2[l * 3 + 1] = l + 1;
                array2[l * 3 + 2] = 0;
            }

            list.AddRange(array2);
        }

        list2.AddRange(normals);
        tempMesh.vertices = vertices;
        tempMesh.uv = uv;
        tempMesh.tangents = tangents;
        tempMesh.triangles = list.ToArray();
        tempMesh.normals = list2.ToArray();
        SetMesh(tempMesh);
        base.UpdateMesh();
    }
}
