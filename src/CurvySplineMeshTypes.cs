/*
 * Option enums for spline mesh building; NormalDirection is a flag set, so Front | Back is 3.
 */
using System;

public enum MeshSegmentExtrusion
{
    FixedF,
    FixedDistance,
    Adaptive,
    Custom,
    SegmentPoint,
    SegmentPointWithTwoNear,
    SegmentPointWithFourNear
}

[Flags]
public enum NormalDirection
{
    Front = 1,
    Back = 2
}

public enum UVRepeatDirection
{
    Horizontal,
    Vertical
}

public enum PointDirectionType
{
}
