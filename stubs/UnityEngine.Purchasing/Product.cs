// Stand-in for Unity IAP's UnityEngine.Purchasing; the game only imports the namespace. No purchase is ever paid here.
namespace UnityEngine.Purchasing
{
    public class Product
    {
    }
}
