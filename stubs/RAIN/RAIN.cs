// Stand-in for the RAIN AI library, only what the game's scripts use: an AI rig whose working
// memory keeps named values, and entity rigs that can be switched on and off. The behaviour trees
// and minds are named in using lines only.
using System.Collections.Generic;

namespace RAIN.Core
{
    public class AIRig : UnityEngine.MonoBehaviour
    {
        public AI AI = new AI();

        /// <summary>
        /// A clone gets a memory of its own, holding the same values.
        /// </summary>
        internal override UnityEngine.Component Copy()
        {
            AIRig copy = (AIRig)base.Copy();
            copy.AI = new AI();
            copy.AI.WorkingMemory = new WorkingMemory(AI.WorkingMemory);
            return copy;
        }
    }

    public class AI
    {
        public WorkingMemory WorkingMemory = new WorkingMemory(null);
    }

    public class WorkingMemory
    {
        Dictionary<string, object> items = new Dictionary<string, object>();

        internal WorkingMemory(WorkingMemory from)
        {
            if (from != null)
                items = new Dictionary<string, object>(from.items);
        }

        /// <summary>
        /// The value set under name, or the default of T while there is none.
        /// </summary>
        public T GetItem<T>(string name)
        {
            return items.TryGetValue(name, out object v) && v is T t ? t : default(T);
        }

        public void SetItem<T>(string name, T value)
        {
            items[name] = value;
        }
    }
}

namespace RAIN.Entities
{
    public class EntityRig : UnityEngine.MonoBehaviour
    {
        public Entity Entity = new Entity();
    }

    public class Entity
    {
        public bool IsActive = true;

        public void ActivateEntity()
        {
            IsActive = true;
        }

        public void DeactivateEntity()
        {
            IsActive = false;
        }
    }
}

// A namespace with no type in it does not reach another assembly, so each holds an empty one.
namespace RAIN.BehaviorTrees
{
    internal class BehaviorTree
    {
    }
}

namespace RAIN.Minds
{
    internal class Mind
    {
    }
}
