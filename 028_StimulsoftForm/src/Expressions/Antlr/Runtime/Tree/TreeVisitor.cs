using Antlr.Runtime.Tree;
using Stimulsoft.Form.Expressions.Antlr.Runtime.Misc;

namespace Stimulsoft.Form.Expressions.Antlr.Runtime.Tree
{
    /// <summary>
    /// Do a depth first walk of a tree, applying pre() and post() actions
    ///  as we discover and finish nodes.
    /// </summary>
    internal class TreeVisitor
    {
        protected ITreeAdaptor adaptor;

        public TreeVisitor( ITreeAdaptor adaptor )
        {
            this.adaptor = adaptor;
        }

        /// <summary>
        /// Uses a CommonTreeAdaptor when no adaptor is supplied.
        /// </summary>
        public TreeVisitor()
            : this( new CommonTreeAdaptor() )
        {

        }

        /** Visit every node in tree t and trigger an action for each node
         *  before/after having visited all of its children.  Execute both actions
         *  even if t has no children.  Ignore return results from transforming
         *  children since they will have altered the child list of this node (their
         *  parent).  Return result of applying post action to this node.
         * 
         *  The Pre and Post actions are set by the parameters ITreeVisitorAction
         */
        public object Visit( object t, ITreeVisitorAction action )
        {
            // Nil is tested on the original node, before Pre can replace it.
            bool isNil = adaptor.IsNil( t );

            // Nil nodes only group children. They get no Pre or Post, but their children are still
            // visited.
            if ( action != null
                && !isNil )
            {
                // if this is not a nil or we're not using a flat list ( i.e. one with no children )
                t = action.Pre( t );
            }
            // Children are read from the node that Pre returned, and the count is re-read on every
            // pass. Children added or removed during the walk therefore change this loop.
            for ( int i = 0; i < adaptor.GetChildCount( t ); i++ )
            {
                object child = adaptor.GetChild( t, i );
                // The child's result is discarded, so a transform must change the parent's child
                // list itself.
                Visit( child, action );
            }
            if ( action != null
                && !isNil )
            {
                // if this is not a nil or we're not using a flat list ( i.e. one with no children )
                t = action.Post( t );
            }

            // With a null action the walk still recurses and returns t unchanged.
            return t;
        }

        /** Visit every node in tree returned by adaptor and trigger a ITreeVisitorAction.pre() action
         *  for each node, before/after having visited all of its children. Ignore return results
         *   from transforming children since they will have altered the child list of this node (their parent).
         *   Return result of applying post action to this node.
         
         *  The Pre and Post actions are encapsulated as delegates that point to a single method
         */
        public object Visit( object t, Func<object, object> preAction, Func<object, object> postAction )
        {
            return Visit( t, new TreeVisitorAction( preAction, postAction ) );
        }
    }
}
