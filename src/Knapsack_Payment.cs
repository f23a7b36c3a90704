/// <summary>
/// 背包物品类型，名称即KnapsackController.GetKnapsackDictionary的键
/// </summary>
public enum Knapsack_Payment
{
    DwellingHouse,
    Car
}
