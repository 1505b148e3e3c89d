/*
 * Wraps a public GameObject method found by name at construction together with a fixed argument
 * array, and calls that method on whichever object is passed to Invoke.
 */
using System.Reflection;

namespace TileEngine
{
    public class ConversationHandlerAction
    {
        private MethodInfo method;
        private object[] parameters;

        public ConversationHandlerAction(string methodName, object[] parameters)
        {
            method = typeof(GameObject).GetMethod(methodName);
            this.parameters = parameters;
        }

        public void Invoke(GameObject npc)
        {
            method.Invoke(npc, parameters);
        }


    }
}
