/*
 * Return scope for tree rules that keeps only a start node. Stop has no backing field and reads as
 * the default through both interface views.
 */
using Antlr.Runtime;
using System;

namespace Stimulsoft.Form.Expressions.Antlr.Runtime.Tree
{
    [Serializable]
    internal class TreeRuleReturnScope<TTree> : IRuleReturnScope<TTree>
    {
        private TTree _start;

        public TTree Start
        {
            get { return this._start; }
            set { this._start = value; }
        }

        /// <summary>
        /// The non-generic view returns the same start node, boxed when TTree is a value type.
        /// </summary>
        object IRuleReturnScope.Start
        {
            get
            {
                return Start;
            }
        }

        /// <summary>
        /// Stop reads as default, which is null for reference trees, whatever Start holds.
        /// </summary>
        TTree IRuleReturnScope<TTree>.Stop
        {
            get
            {
                return default(TTree);
            }
        }

        object IRuleReturnScope.Stop
        {
            get
            {
                return default(TTree);
            }
        }
    }
}
