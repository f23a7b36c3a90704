/*
 * Plain data record for one talent-point offer priced in diamonds; the points granted are
 * fixedValue plus exValue.
 */
using UnityEngine;

public class StoreGoodsTalentData
{
    public int ID;//ID
    public string name;//名称
    public int fixedValue;//固定值
    public int exValue;//额外赠送的值
    public int cost;//需要花费的钻石
    public bool tag_showCornerMark;//是否有边角标识
    public string strCornerMark;//边角的文字
    public string iconName;//对应的图片名称
    public string goodsCode;//支付宝商户平台客户端订单生成接口的订单商品代码，（测试服1开头的使用1XXXXX 的代码，正式服2开头的使用2XXXXX的代码）
}
