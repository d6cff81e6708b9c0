/*
 * Builds Curvy splines from control points and checks the flat mesh CurvySplinePlaneMaker makes
 * from them. The checks cover vertex placement per extrusion mode, triangle fan and winding per
 * normal direction, UVs scaled by texture unit size, the optional MeshCollider, bad ranges and the
 * static mesh helpers. Maker leaves its object inactive so Build can activate it and let one Play
 * produce the mesh.
 */
using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;
using Xunit;
using E = MeshSegmentExtrusion;

public class SplineMeshTests : World
{
    CurvySpline spline;

    /// <summary>
    /// A ten-unit square on the XZ plane; with Linear interpolation its corners become the mesh
    /// vertices.
    /// </summary>
    static readonly Vector3[] Square = { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 0, 10), new Vector3(0, 0, 10) };

    CurvySplinePlaneMaker Maker(int points = 4, Vector3[] at = null, CurvyInterpolation interpolation = CurvyInterpolation.Linear)
    {
        at = at ?? Square;
        spline = Make<CurvySpline>();
        spline.Interpolation = interpolation;
        for (int i = 0; i < points; i++)
        {
            var p = Make<CurvySplineSegment>().transform;
            p.SetParent(spline.transform);
            p.localPosition = at[i];
        }
        var g = new GameObject();
        // The object is kept inactive until Build, so every setting is in place before the maker's
        // start-up code runs.
        g.SetActive(false);
        var m = g.AddComponent<CurvySplinePlaneMaker>();
        m.targetMeshFilter = g.GetComponent<MeshFilter>();
        m.targetCurvySpline = spline;
        return m;
    }

    static Mesh Build(CurvySplinePlaneMaker m)
    {
        m.gameObject.SetActive(true);
        Play(0.05f);
        return m.targetMeshFilter.sharedMesh;
    }

    static void Near(Vector3 a, Vector3 b) => Assert.True((a - b).magnitude < 1e-3f);

    [Fact]
    public void StartBuildsTheFloor()
    {
        var m = Maker();
        m.textureUnitSize = new Vector2(2, 5);
        m.textureUVOffset = new Vector2(0.5f, 0.25f);
        var mesh = Build(m);
        Near(new Vector3(10, 0, 10), mesh.vertices[2]);
        Assert.Equal(new[] { 0, 1, 2, 0, 2, 3 }, mesh.triangles);
        // UV is position divided by textureUnitSize plus the offset: vertex (10, 0, 10) gives
        // (10/2 + 0.5, 10/5 + 0.25) = (5.5, 2.25).
        Near(new Vector2(5.5f, 2.25f), mesh.uv[2]);
        Assert.All(mesh.normals, n => Assert.Equal(Vector3.up, n));
        Assert.Same(mesh, m.GetComponent<MeshCollider>().sharedMesh);
        // Building also turns the spline component off.
        Assert.False(spline.enabled);
    }

    /// <summary>
    /// Each case gives a mode, its parameter and the TF count it must produce. FixedF 0.25 gives 0,
    /// 0.25, 0.5, 0.75 and 1, which is 5, and Custom keeps the three preset TFs.
    /// </summary>
    [Theory]
    [InlineData(E.FixedF, 0.25f, 5)]
    [InlineData(E.FixedDistance, 7.5f, 5)]
    [InlineData(E.Adaptive, 45f, 4)]
    [InlineData(E.SegmentPointWithTwoNear, 1f, 10)]
    [InlineData(E.SegmentPointWithFourNear, 1f, 16)]
    [InlineData(E.Custom, 1f, 3)]
    public void Extrusion(E extrusion, float parameter, int count)
    {
        var m = Maker();
        m.Extrusion = extrusion;
        m.ExtrusionParameter = parameter;
        m.meshSegmentPointTfs = new List<float> { 0, 0.5f, 1 };
        var mesh = Build(m);
        Assert.Equal(count, m.meshSegmentPointTfs.Count);
        // Triangles fan from vertex 0, so n vertices give n - 2 triangles; 5 points give 9
        // indices.
        Assert.Equal((count - 2) * 3, mesh.triangles.Length);
        for (int i = 0; i < count; i++)
        {
            // Each vertex must lie on the spline at its TF.
            Near(spline.Interpolate(m.meshSegmentPointTfs[i]), mesh.vertices[i]);
        }
    }

    /// <summary>
    /// Segments of unequal length: SegmentPoint must give exactly one vertex on each control point,
    /// for Linear and Catmull-Rom alike.
    /// </summary>
    [Theory]
    [InlineData(CurvyInterpolation.Linear, new[] { 0f, 0, 0, 8, 0, 0, 8, 0, 2 })]
    [InlineData(CurvyInterpolation.CatmullRom, new[] { 0f, 0, 0, 7, 0, 1, 12, 0, 6, 13, 0, 14 })]
    public void SegmentPointPutsTheVerticesOnTheControlPointsOfUnequalSegments(CurvyInterpolation interpolation, float[] xyz)
    {
        var at = new Vector3[xyz.Length / 3];
        for (int i = 0; i < at.Length; i++)
        {
            at[i] = new Vector3(xyz[i * 3], xyz[i * 3 + 1], xyz[i * 3 + 2]);
        }
        var m = Maker(at.Length, at, interpolation);
        m.Extrusion = E.SegmentPoint;
        var vertices = Build(m).vertices;
        Assert.Equal(at.Length, vertices.Length);
        for (int i = 0; i < at.Length; i++)
        {
            Near(at[i], vertices[i]);
        }
    }

    /// <summary>
    /// Back alone reverses each triangle's winding; Front | Back gives the front triangles followed
    /// by the reversed ones.
    /// </summary>
    [Theory]
    [InlineData(NormalDirection.Back, false, new[] { 2, 1, 0, 3, 2, 0 })]
    [InlineData(NormalDirection.Front | NormalDirection.Back, true, new[] { 0, 1, 2, 0, 2, 3, 2, 1, 0, 3, 2, 0 })]
    public void FacesAndCollider(NormalDirection direction, bool collider, int[] triangles)
    {
        var m = Maker();
        m.normalDirection = direction;
        m.meshColliderFlag = collider;
        Assert.Equal(triangles, Build(m).triangles);
        Assert.Equal(collider, m.GetComponent<MeshCollider>() != null);
    }

    /// <summary>
    /// A single point, or FromTF after ToTF, must log an error and give an empty mesh; a null mesh
    /// fails, since its null vertexCount does not equal 0.
    /// </summary>
    [Theory]
    [InlineData(1, 0f, 1f, E.SegmentPoint)]
    [InlineData(4, 0.6f, 0.4f, E.FixedF)]
    public void BadRange(int points, float from, float to, E extrusion)
    {
        var m = Maker(points);
        m.FromTF = from;
        m.ToTF = to;
        m.Extrusion = extrusion;
        var mesh = Build(m);
        Assert.NotEmpty(errors);
        Assert.Equal<int?>(0, mesh?.vertexCount);
    }

    [Fact]
    public void CombineSwapAndTakeTheSplineTransform()
    {
        var m = Maker();
        var mesh = CurvySplineMeshMaker.CombineMesh(Build(m), Build(m));
        // CombineMesh appends the second mesh's triangles shifted by the first mesh's vertex
        // count, 4.
        Assert.Equal(new[] { 0, 1, 2, 0, 2, 3, 4, 5, 6, 4, 6, 7 }, mesh.triangles);
        var uv = mesh.uv;
        // CheckUvRepeation rewrites the array through ref: Horizontal gives uv[1] = (10, 0), and
        // Vertical applied after it gives (0, 10), swapping u and v.
        CurvySplineMeshMaker.CheckUvRepeation(ref uv, UVRepeatDirection.Horizontal);
        Near(new Vector2(10, 0), uv[1]);
        CurvySplineMeshMaker.CheckUvRepeation(ref uv, UVRepeatDirection.Vertical);
        Near(new Vector2(0, 10), uv[1]);
        spline.transform.position = new Vector3(1, 2, 3);
        spline.transform.localScale = Vector3.one * 2;
        // Copies the spline's position and scale onto the maker's transform.
        m.SetTOSplineTransformInfo();
        Near(new Vector3(1, 2, 3), m.transform.position);
        Near(Vector3.one * 2, m.transform.localScale);
    }
}
