// Stand-in for UnityEngine.EventSystems: the event system component.
namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }
}
