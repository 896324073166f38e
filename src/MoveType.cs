public enum MoveType
{
    rotate,//旋转
    transform,//移动
    fall,//下落
    touMing,            
    changeColor,
}
