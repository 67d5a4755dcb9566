// Stand-in for the EasyBuildSystem namespace: the Rand() array extension BuyBt uses.
namespace EasyBuildSystem
{
    public static class RandExtensions
    {
        public static T Rand<T>(this T[] array)
        {
            return array[UnityEngine.Random.Range(0, array.Length)];
        }
    }
}
