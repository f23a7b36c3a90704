/// <summary>
/// 传家宝属性值取值时转换的数值类型
/// </summary>
public enum StructType
{
    None,
    Long,
    Int,
    Float,
    Double
}
