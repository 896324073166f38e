/// <summary>
/// Camera zoom settings: a flock-size condition and a zoom scale.
/// </summary>
public class YJCS_CameraData
{
    public          int         ZoomCondition_FlockNum;
    public          float       ZoomScale;
}                   
