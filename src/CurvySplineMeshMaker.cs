/*
 * Provides a base component for building a mesh from a Curvy spline. A subclass's UpdateMesh turns
 * the FromTF..ToTF range into a list of sample TF values through GetSegmentPointTfWithCheckError.
 * It then hands the finished mesh to SetMesh, which stores it on the MeshFilter, refreshes the
 * stats text and, when meshColliderFlag is set, gives the same mesh to a MeshCollider. Extrusion
 * picks the spacing: fixed TF steps, fixed distance steps, tangent-angle steps through
 * MoveByAngle, or control-segment boundaries with optional neighbours. Start builds only when the
 * filter holds no mesh, then disables the spline component, and static helpers swap UV axes or
 * merge meshes.
 */
using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class CurvySplineMeshMaker : MonoBehaviour
{
    /// <summary>
    /// Vertex and triangle counts of the last mesh passed to SetMesh, kept as text for display.
    /// </summary>
    [SerializeField] protected string meshInfo;
    public MeshFilter targetMeshFilter;

    /// <summary>
    /// When true, Interpolate samples world positions; otherwise it samples positions in the
    /// spline's local space.
    /// </summary>
    public bool useWorldPosition = false;
    public CurvySpline targetCurvySpline = null;
    public PointDirectionType pointDirectionType;

    [Header("编辑时实时更新")] public bool autoInEditRefresh = false;

    public NormalDirection normalDirection = NormalDirection.Front;
    public Vector2 textureUnitSize = Vector2.one;
    public Vector2 textureUVOffset = Vector2.zero;
    public bool meshColliderFlag = true;

    /// <summary>
    /// Sampling range in normalized TF. GetSegmentPointTf clamps both ends to 0..1 and produces no
    /// points unless FromTF ends up below ToTF.
    /// </summary>
    [Range(0f, 1f)] public float FromTF = 0;
    [Range(0f, 1f)] public float ToTF = 1f;

    /// <summary>
    /// ExtrusionParameter is a TF step for FixedF, a distance step for FixedDistance, and an angle
    /// in degrees for Adaptive. In the SegmentPoint modes it is a distance offset for neighbour
    /// points.
    /// </summary>
    public MeshSegmentExtrusion Extrusion = MeshSegmentExtrusion.SegmentPoint;
    public float ExtrusionParameter = 1f;
    /// <summary>
    /// Result of the last sampling. With Extrusion set to Custom it is never overwritten, so it
    /// must be filled by hand.
    /// </summary>
    public List<float> meshSegmentPointTfs = new List<float>();

    public Vector3 worldUpDirection
    {
        get { return targetCurvySpline.transform.up; }
    }

    public Vector3 worldRightDirection
    {
        get { return targetCurvySpline.transform.right; }
    }

    // Reset is called when the user hits the Reset button in the Inspector's context menu or when adding the component the first time
    public virtual void Reset()
    {
        GetRequireComponent();
    }

    [ContextMenu("GetRequireComponent")]
    public virtual void GetRequireComponent()
    {
        // Rebinds the filter when it is unset or sits on another GameObject; RequireComponent
        // ensures one exists on this object.
        if (targetMeshFilter == null || targetMeshFilter.gameObject != this.gameObject)
        {
            targetMeshFilter = this.gameObject.GetComponent<MeshFilter>();
        }

        // The spline is replaced only when this GameObject has its own CurvySpline, so a spline
        // assigned from another object is otherwise kept.
        if (targetCurvySpline == null || targetCurvySpline.gameObject != this.gameObject)
        {
            if (this.gameObject.GetComponent<CurvySpline>())
                targetCurvySpline = this.gameObject.GetComponent<CurvySpline>();
        }
    }


    // Start is called before the first frame update
    public virtual void Start()
    {
        if (targetMeshFilter != null)
        {
            // Building only when the filter has no mesh keeps a mesh already stored with the
            // object instead of regenerating it.
            if (targetMeshFilter.sharedMesh == null)
            {
                UpdateMesh();
            }
        }

        if (targetCurvySpline != null)
        {
            // Runs whether or not a mesh was built, and even when the filter is missing.
            targetCurvySpline.enabled = false;
        }
    }

    // Update is called once per frame
    public virtual void Update()
    {
    }

    #region 在编辑状态下实时更新模型

    public void CheckInEditAndUpdate()
    {
        if (CheckInEdit())
        {
            UpdateMesh();
        }
    }


    bool CheckInEdit()
    {
        return false;
    }

    #endregion

    #region 赋值mesh过程

    public virtual void SetMesh(Mesh targetMesh)
    {
        if (targetMesh != null)
        {
            // triangles is a flat index array, so every three entries make one triangle.
            meshInfo =
                string.Format("{0} verts, {1} tris", targetMesh.vertexCount, targetMesh.triangles.Length / 3);
        }
        else
        {
            meshInfo = string.Format("{0} verts, {1} tris", 0, 0);
        }

        // After this assignment sharedMesh refers to targetMesh, which is why the collider reads
        // sharedMesh below.
        targetMeshFilter.mesh = targetMesh;
        if (meshColliderFlag)
        {
            var meshCollider = this.gameObject.GetComponent<MeshCollider>();
            // The collider is added on first use and reused by later calls.
            if (meshCollider == null)
            {
                meshCollider = this.gameObject.AddComponent<MeshCollider>();
            }

            meshCollider.sharedMesh = targetMeshFilter.sharedMesh;
        }
    }

    public virtual void UpdateMesh()
    {
    }

    #endregion

    /// <summary>
    /// Copies the spline object's pose so that local-space samples line up with it. Position and
    /// rotation are set in world space before reparenting, which keeps the world pose. Scale is set
    /// last, as a local value under the same parent as the spline.
    /// </summary>
    public void SetTOSplineTransformInfo()
    {
        if (targetCurvySpline != null && targetCurvySpline.gameObject != this.gameObject)
        {
            Vector3 position = targetCurvySpline.gameObject.transform.position;
            this.gameObject.transform.position = position;
            this.gameObject.transform.rotation = targetCurvySpline.gameObject.transform.rotation;
            this.gameObject.transform.parent = targetCurvySpline.gameObject.transform.parent;
            this.gameObject.transform.localScale = targetCurvySpline.gameObject.transform.localScale;
        }
    }

    public Vector3 GetPosition(CurvySpline spline, Transform targetTransform)
    {
        return targetTransform.localPosition;
    }

    /// <summary>
    /// These four helpers convert points and directions between the spline's local space and world
    /// space through the spline's transform.
    /// </summary>
    public Vector3 GetWorldPosition(CurvySpline spline, Vector3 segmentPosition)
    {
        return spline.transform.TransformPoint(segmentPosition);
    }

    public Vector3 GetWorldDirection(CurvySpline spline, Vector3 segmentDirection)
    {
        return spline.transform.TransformDirection(segmentDirection);
    }

    public Vector3 GetLocalPosition(CurvySpline spline, Vector3 segmentPosition)
    {
        return spline.transform.InverseTransformPoint(segmentPosition);
    }

    public Vector3 GetLocalDirection(CurvySpline spline, Vector3 segmentDirection)
    {
        return spline.transform.InverseTransformDirection(segmentDirection);
    }

    /// <summary>
    /// Position at tf along the spline, in world or spline-local space depending on the flag.
    /// </summary>
    public Vector3 Interpolate(CurvySpline spline, float tf, bool useWorldPosition = false)
    {
        return useWorldPosition ? CurvySplineAdapter.WorldPosition(spline, tf) : CurvySplineAdapter.LocalPosition(spline, tf);
    }

    public static Vector3 GetTangent(CurvySpline spline,float tf)
    {
        return CurvySplineAdapter.TfToForward(spline, tf);
    }
    
    /// <summary>
    ///  检查错误并赋值各个点的值
    /// </summary>
    /// <param name="FromTF"></param>
    /// <param name="ToTF"></param>
    /// <param name="sectionSpline"></param>
    /// <param name="meshSegmentPointTfs"></param>
    /// <param name="Extrusion"></param>
    /// <param name="ExtrusionParameter"></param>
    /// <returns></returns>
    public bool GetSegmentPointTfWithCheckError(CurvySpline sectionSpline, 
        ref List<float> meshSegmentPointTfs, MeshSegmentExtrusion Extrusion, ref float ExtrusionParameter,float FromTF,float ToTF)
    {
        // The result is true when an error was found, and callers then skip building geometry.
        bool tfError = false;
        CurvySplineAdapter.ForceRefresh(sectionSpline);
        // A bad control-point count or an empty or inverted range is logged, but sampling still
        // runs, so a non-Custom list is still replaced.
        if (sectionSpline.ControlPointCount < 2 || FromTF >= ToTF)
        {
            Debug.LogError("Point Count Limit Large Than 1", this.gameObject);
            tfError = true;
        }

        // With Custom the caller's list is kept as it is and is only checked for being empty.
        if (Extrusion != MeshSegmentExtrusion.Custom)
        {
            meshSegmentPointTfs = GetSegmentPointTf(sectionSpline, Extrusion, ref ExtrusionParameter,FromTF,ToTF);
        }

        // 几个极端的case： 1 sectionSpline.ControlPointCount等于1  2 FromTF等于ToTf
        if (meshSegmentPointTfs.Count == 0)
        {
            Debug.LogError("Error Tf Range Or ExtrusionParameter", this.gameObject);
            tfError = true;
        }

        return tfError;
    }
    
    /// <summary>
    /// 获取当前创建的点TF
    /// </summary>
    /// <param name="Spline"></param>
    /// <param name="Extrusion"></param>
    /// <param name="ExtrusionParameter"></param>
    /// <returns></returns>
    public List<float> GetSegmentPointTf(CurvySpline Spline, MeshSegmentExtrusion Extrusion, ref float ExtrusionParameter,
        float FromTF = 0, float ToTF = 1)
    {
        // Clamping comes before the range test, so FromTF 1.2 and ToTF 1.5 both become 1 and give
        // an empty list.
        FromTF = Mathf.Clamp01(FromTF);
        ToTF = Mathf.Clamp01(ToTF);
        List<float> meshSegmentPointTfs = new List<float>();

        if (FromTF < ToTF)
        {
            // A step of zero or less would never advance the stepping loops, so it gives no
            // points. SegmentPoint is the exception, because with no neighbours only offset 0 is
            // used.
            if ((Extrusion == MeshSegmentExtrusion.SegmentPoint) || (ExtrusionParameter > 0.0))
            {
                float FromTF1 = FromTF;
                switch (Extrusion)
                {
                    case MeshSegmentExtrusion.FixedF:
                        // Example: From 0, To 1, step 0.3 gives 0, 0.3, 0.6 and 0.9 (float sums
                        // may drift slightly), and 1 is appended below.
                        for (; FromTF1 < ToTF; FromTF1 += ExtrusionParameter)
                        {
                            meshSegmentPointTfs.Add(FromTF1);
                        }

                        break;
                    case MeshSegmentExtrusion.FixedDistance:
                        // Steps in arc length. The start is converted to a distance,
                        // ExtrusionParameter is added each pass, and the result is mapped back to
                        // TF.
                        float FromDist = Spline.TFToDistance(FromTF);
                        FromTF1 = Spline.DistanceToTF(FromDist);
                        while (FromTF1 < ToTF)
                        {
                            meshSegmentPointTfs.Add(FromTF1);
                            FromDist += ExtrusionParameter;
                            FromTF1 = Spline.DistanceToTF(FromDist);
                        }

                        break;
                    case MeshSegmentExtrusion.Adaptive:
                        // Sets a floor of 0.1 degrees, written back through ref to the caller's
                        // field.
                        if (ExtrusionParameter < 0.1f)
                            ExtrusionParameter = 0.1f;
                        int direction = 1;
                        while (FromTF1 < ToTF)
                        {
                            meshSegmentPointTfs.Add(FromTF1);
                            // Advances FromTF1 in 0.005 TF steps until the tangent has turned by
                            // ExtrusionParameter degrees. With Clamp it stops at 1, which ends
                            // this loop.
                            MoveByAngle(Spline, ref FromTF1, ref direction, ExtrusionParameter,
                                CurvyClamping.Clamp, 0.005f);
                        }
                        break;
                    case MeshSegmentExtrusion.SegmentPoint:
                        // nearCount 0 gives only the control-segment boundaries. Values 2 and 4
                        // also add one or two points on each side, spaced by ExtrusionParameter.
                        AddSegmentPointTf(Spline, ExtrusionParameter, ToTF, meshSegmentPointTfs, FromTF1, 0);
                        break;
                    case MeshSegmentExtrusion.SegmentPointWithTwoNear:
                        AddSegmentPointTf(Spline, ExtrusionParameter, ToTF, meshSegmentPointTfs, FromTF1, 2);
                        break;
                    case MeshSegmentExtrusion.SegmentPointWithFourNear:
                        AddSegmentPointTf(Spline, ExtrusionParameter, ToTF, meshSegmentPointTfs, FromTF1, 4);
                        break;
                }

                // Appends ToTF unless the last point already equals it, so a non-empty list always
                // ends at the range end.
                if (meshSegmentPointTfs.Count > 0 &&
                    !Mathf.Approximately(meshSegmentPointTfs[meshSegmentPointTfs.Count - 1], ToTF))
                {
                    meshSegmentPointTfs.Add(ToTF);
                }
            }
        }

        return meshSegmentPointTfs;
    }

    /// <summary>
    /// 添加分段点TF
    /// </summary>
    /// <param name="Spline"></param>
    /// <param name="ExtrusionParameter"></param>
    /// <param name="ToTF"></param>
    /// <param name="tfs"></param>
    /// <param name="tf"></param>
    /// <param name="nearCount">附近点(0,2,4)</param>
    /// <returns></returns>
    private static float AddSegmentPointTf(CurvySpline Spline, float ExtrusionParameter, float ToTF, List<float> tfs, float tf, int nearCount)
    {
        // The start TF is always the first entry.
        tfs.Add(tf);
        // Becomes a count per side: 0, 2 and 4 become 0, 1 and 2.
        nearCount /= 2;
        // Converts the distance offset to TF by dividing by the total length, which treats TF as
        // proportional to distance.
        ExtrusionParameter /= Spline.Length;

        List<float> splineSegmentTfs = new List<float>();
        splineSegmentTfs.Add(tf);
        for (int index = 0; index < Spline.Segments.Count; ++index)
        {
            // A segment's start distance divided by the total length stands in for its TF. Only
            // values after the start and up to ToTF are kept.
            float segmentTfInMesh = Spline.Segments[index].Distance / Spline.Length;
            if (IsInRangeWithoutFrom(segmentTfInMesh, tf, ToTF))
            {
                splineSegmentTfs.Add(segmentTfInMesh);
            }
        }

        // tf tracks the last value added, and each candidate must be strictly greater than it, so
        // the output stays increasing and overlapping neighbours are dropped. Example: boundary
        // 0.5, offset 0.1, one per side gives 0.4, 0.5, 0.6.
        for (int i = 0; i < splineSegmentTfs.Count; ++i)
        {
            if (nearCount >= 0)
            {
                for (int j = -nearCount; j <= nearCount; ++j)
                {
                    float tempTF = splineSegmentTfs[i] + j * ExtrusionParameter;
                    if (IsInRangeWithoutFrom(tempTF, tf, ToTF))
                    {
                        tf = tempTF;
                        tfs.Add(tf);
                    }
                }
            }
            else
            {
                float tempTF = splineSegmentTfs[i];
                if (IsInRangeWithoutFrom(tempTF, tf, ToTF))
                {
                    tf = tempTF;
                    tfs.Add(tf);
                }
            }
        }

        // Adds points around ToTF. Candidates past ToTF fail the range test, and with no
        // neighbours this adds ToTF itself when it lies beyond the last point.
        if (nearCount >= 0)
        {
            for (int i = -nearCount; i <= nearCount; ++i)
            {
                float tempTF = ToTF + i * ExtrusionParameter;
                if (IsInRangeWithoutFrom(tempTF, tf, ToTF))
                {
                    tf = tempTF;
                    tfs.Add(tf);
                }
            }
        }

        return tf;
    }
    
    /// <summary>
    /// Half-open test: value must be strictly above from and may equal to.
    /// </summary>
    private static bool IsInRangeWithoutFrom(float value, float from, float to)
    {
        return from < value && value <= to;
    }
    
    /// <summary>
    /// change uv RepeatDirection. slicing need us rool when roof is vertical plane.
    /// </summary>
    /// <param name="uv"></param>
    /// <param name="targetDirection"></param>
    /// <param name="oldUvRepeatDiretion"></param>
    public static void CheckUvRepeation(ref Vector2[] uv, UVRepeatDirection targetDirection, UVRepeatDirection oldUvRepeatDiretion = UVRepeatDirection.Horizontal)
    {
        // A swap is its own inverse, so one swap converts in either direction.
        if (targetDirection != oldUvRepeatDiretion)
        {
            SwapUv(ref uv);
        }
    }
    
    /// <summary>
    /// convert uv RepeatDirection. （0,0）(1,0)(2,0)(3,0) => (0,0)(0,1)(0,2)(0,3)
    /// </summary>
    /// <param name="uv"></param>
    public static void SwapUv(ref Vector2[] uv)
    {
        float tempValue;
        Vector2 vector2Value = Vector2.zero;
        for (int i = 0; i < uv.Length; i++)
        {
            vector2Value = uv[i];
            tempValue = vector2Value.x;
            vector2Value.x = vector2Value.y;
            vector2Value.y = tempValue;
            uv[i] = vector2Value;
        }
    }

    /// <summary>
    /// Walks tf in stepSize increments along direction until the tangent differs from the starting
    /// tangent by at least angle degrees. It then returns the position there, and tf is updated
    /// through ref.
    /// </summary>
    private Vector3 MoveByAngle(CurvySpline spline,ref float tf, ref int direction, float angle, CurvyClamping clamping, float stepSize)
    {
        if (clamping == CurvyClamping.PingPong)
        {
            Debug.LogError("CurvySplineBase.MoveByAngle: PingPong clamping isn't supported!");
            return Vector3.zero;
        }

        // The floor keeps the walk moving when stepSize is zero or negative.
        stepSize = Mathf.Max(0.0001f, stepSize);
        Vector3 startTangent = GetTangent(spline,tf);
        Vector3 eTangent = Vector3.zero;
        float lastAngle = 0;
        // The cap ends the walk if the angle is never reached, for example when Loop clamping
        // keeps wrapping, and the method then returns Vector3.zero.
        int iter = 10000;
        while (iter-- > 0)
        {
            tf += stepSize * direction;
            // Clamp stops at the end and returns the end position; Loop wraps around to the start.
            if (tf > 1f)
            {
                if (clamping == CurvyClamping.Loop)
                    tf -= 1f;
                else
                {
                    tf = 1;
                    return Interpolate(spline,1f);
                }
            }
            else if (tf < 0)
            {
                if (clamping == CurvyClamping.Loop)
                    tf += 1;
                else
                {
                    tf = 0;
                    return Interpolate(spline,0);
                }
            }

            eTangent = GetTangent(spline,tf);
            float a = Vector3.Angle(startTangent, eTangent);
            if (a >= angle)
            {
                // Interpolates linearly between the previous and current step by angle. Example:
                // previous 8°, current 12°, target 10° gives a factor of 0.5, landing halfway
                // between the two TFs.
                if (spline.Interpolation != CurvyInterpolation.Linear)
                    tf = Mathf.Lerp(tf - (stepSize * direction), tf, (angle - lastAngle) / (a - lastAngle));
                return Interpolate(spline,tf);
            }

            lastAngle = a;
        }

        return Vector3.zero;
    }

    public static Mesh CombineMesh(Mesh a, Mesh b)
    {
        return CombineMesh(new List<Mesh>() { a, b });
    }

    /// <summary>
    /// Concatenates the vertex streams and shifts each mesh's triangle indices by the vertices
    /// already added, skipping null entries. Example: after a 4-vertex mesh, the next mesh's index
    /// 0 becomes 4.
    /// </summary>
    public static Mesh CombineMesh(List<Mesh> meshList)
    {
        if (meshList == null || meshList.Count == 0)
        {
            return null;
        }

        List<Vector3> allVertices = new List<Vector3>();

        List<Vector2> allUv = new List<Vector2>();
        List<Vector4> allTangents = new List<Vector4>();
        List<Vector3> allNormals = new List<Vector3>();
        List<int> allIndex = new List<int>();
        Mesh resultMesh = new Mesh();

        int indexOffset = 0;
        for (int i = 0; i < meshList.Count; i++)
        {
            if (meshList[i] != null)
            {
                allVertices.AddRange(meshList[i].vertices);
                allUv.AddRange(meshList[i].uv);
                allTangents.AddRange(meshList[i].tangents);
                allNormals.AddRange(meshList[i].normals);

                for (int j = 0; j < meshList[i].triangles.Length; j++)
                {
                    allIndex.Add(meshList[i].triangles[j] + indexOffset);
                }

                indexOffset += meshList[i].vertexCount;
            }
        }

        // Vertices are assigned before triangles so the indices are within range when set.
        resultMesh.vertices = allVertices.ToArray();
        resultMesh.uv = allUv.ToArray();
        resultMesh.tangents = allTangents.ToArray();
        resultMesh.normals = allNormals.ToArray();
        resultMesh.triangles = allIndex.ToArray();

        return resultMesh;
    }
}
