using UnityEngine;

/// <summary>
/// 支出种类接口（娱乐、座驾、房产、慈善、医疗），由PaymentController统一管理
/// </summary>
public interface IPayment
{
    void Init();
    //购买确认
    void Pay();
    //点击商品按钮，m为商品索引
    void Pay(string str, int m);
    //初始化按钮
    void SetButton(GameObject obj);
    long GetTotalValues();
    void ClearTotalValues();
}
