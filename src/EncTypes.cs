namespace EnChartPresentation
{
    public enum UnitType { NM, Km, M }

    public enum DistanceType { Line }

    public enum ImageType { argb }

    public enum TrackType { Surface, Air }

    public enum SectorObjType { Sector }

    public enum TextEncoding { utf8 }

    public enum TextPosition { Middle }

    public enum PointExt { Rect }

    public enum DrawStyle { None, Inner }

    public enum LineStyle { DashDash }

    public enum FillStyle { Hor }

    public enum TrackDisplayType { Point }

    public enum TrackLineType { Speed }

    public enum SelectMode { ID }

    public enum FindMode { ID }

    public enum MinimapPosition { RightBottom }

    /// <summary>
    /// Object type as the engine reports it: one member per EncObject subclass.
    /// </summary>
    public enum ObjType
    {
        None,
        Arc,
        BearingArc,
        BearingEllipse,
        BearingImage,
        BearingPoint,
        BearingSector,
        BearingSymbol,
        BearingTrack,
        Curve,
        Ellipse,
        Image,
        ImageStream,
        Label,
        Line,
        Ownship,
        Path,
        Point,
        Rectangle,
        Sector,
        Shape,
        Text,
        Track,
        TrafficInfo
    }

    /// <summary>
    /// Result of SetShowObject: None when the layer holds no such object.
    /// </summary>
    public enum ObjectStatus { None, Show, Hide }
}
