using Antlr.Runtime.Tree;

namespace Stimulsoft.Form.Expressions.Antlr.Runtime.Tree
{
    /// <summary>
    /// The visitor's action made of two delegates (the copied runtime's own, on the framework's Func; the ANTLR 3 package's
    /// takes its own Func type): Pre before a node's children are visited, Post after; a missing delegate leaves the node.
    /// </summary>
    internal class TreeVisitorAction : ITreeVisitorAction
    {
        private readonly Func<object, object> preAction;
        private readonly Func<object, object> postAction;

        public TreeVisitorAction(Func<object, object> preAction, Func<object, object> postAction)
        {
            this.preAction = preAction;
            this.postAction = postAction;
        }

        public object Pre(object t)
        {
            return preAction != null ? preAction(t) : t;
        }

        public object Post(object t)
        {
            return postAction != null ? postAction(t) : t;
        }
    }
}
