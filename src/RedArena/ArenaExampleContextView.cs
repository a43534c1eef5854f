/*
 * Creates the arena context in Awake, passing this view as its root.
 */
using strange.extensions.context.impl;

namespace RedArena
{
    public class ArenaExampleContextView : ContextView
    {
        void Awake()
        {
            context = new ArenaExampleContext(this);
        }

    }

}
