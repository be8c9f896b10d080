using System;
using System.Collections.Generic;

namespace Stimulsoft.Form.Expressions.Antlr.Runtime.Misc
{
    /// <summary>
    /// A simple-to-use stack implementation derived from
    /// <see cref="System.Collections.Generic.List{T}"/>
    /// </summary>
    internal class ListStack<T> : List<T>
    {
        /// <summary>
        /// Returns the top of the stack object without removing it
        /// </summary>
        /// <exception cref="InvalidOperationException">If the stack is empty</exception>
        public T Peek()
        {
            return this.Peek( 0 );
        }
        /// <summary>
        /// Returns the object under the top object without removing it.
        /// <example>Peek( 0 ) queries the top object</example>
        /// </summary>
        public T Peek( int depth )
        {
            T result;
            // Throws when depth is at or past Count; TryPeek avoids the exception.
            if ( !TryPeek( depth, out result ) )
                throw new InvalidOperationException();
            return result;
        }

        /// <summary>
        /// Tries to look at the object located at the top of the stack.  The object is not removed from
        /// the stack
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool TryPeek( out T item )
        {
            return TryPeek( 0, out item );
        }

        /// <summary>
        /// Tries to look at the object located at the
        /// <positionparamref name="depth"/> from the top of the stack
        /// <example>TryPeek( 0 ) peeks at the top object</example>
        /// <positionparam name="depth"></positionparam>
        /// <positionparam name="item"></positionparam>
        /// <returns>True if the stack has an object at the specified depth, otherwise False</returns>
        /// </summary>
        public bool TryPeek( int depth, out T item )
        {
            if ( depth >= this.Count )
            {
                item = default( T );
                return false;
            }
            // The top is the list's last element. With Count 5, depth 0 reads index 4 and depth 2
            // reads index 2.
            item = this[this.Count - depth - 1];
            return true;
        }

        /// <summary>
        /// Returns the object at the top of the stack and removes it.
        /// </summary>
        /// <exception cref="InvalidOperationException">If the stack is empty</exception>
        public T Pop()
        {
            T result;
            if ( !TryPop( out result ) )
                throw new InvalidOperationException();
            return result;
        }

        /// <summary>
        /// Tries to retrieves the object located at the top of the stack and removes it from the stack
        /// </summary>
        /// <param name="item"></param>
        /// <returns>True if an object could be retrieved, otherwise False</returns>
        public bool TryPop( out T item )
        {
            // Try pop an element
            if ( this.Count == 0 )
            {
                item = default( T );
                return false;
            }
            // Taking from the end means RemoveAt shifts no elements.
            item = this[this.Count - 1];
            this.RemoveAt( this.Count - 1 );
            return true;
        }

        /// <summary>
        /// Pushes an object onto the stack
        /// </summary>
        /// <param name="item">The Item to Push</param>
        public void Push( T item )
        {
            // Push appends, so the list runs from bottom to top, and foreach enumerates starting
            // at the bottom.
            this.Add( item );
        }
    }
}
