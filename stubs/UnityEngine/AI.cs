// Stand-in for UnityEngine.AI's NavMeshAgent (its speed setting only; nothing in the game gives it a destination).
namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
    }
}
