/*
 * Keeps ordered, duplicate-free lists of callbacks taking zero to three arguments. Callbacks run
 * in the order they were added. A linked list keeps that order, and a dictionary maps each
 * delegate to its node, so Remove needs no search. Call walks the list and copes with callbacks
 * that add or remove entries while it runs.
 */
using System;
using System.Collections.Generic;

namespace TMPro
{
    public class FastAction
    {
        /// <summary>
        /// Keeps the callbacks in the order they run.
        /// </summary>
        private LinkedList<Action> delegates = new LinkedList<Action>();
        /// <summary>
        /// Maps each delegate to its node in delegates; the two structures always change together.
        /// </summary>
        private Dictionary<Action, LinkedListNode<Action>> lookup = new Dictionary<Action, LinkedListNode<Action>>();

        public void Add(Action rhs)
        {
            // A delegate equal to one already added is ignored, so no callback runs twice in one
            // Call. A null argument makes the dictionary throw ArgumentNullException.
            if (lookup.ContainsKey(rhs))
                return;

            var node = delegates.AddLast(rhs);
            lookup[rhs] = node;
        }

        public void Remove(Action rhs)
        {
            LinkedListNode<Action> node;
            // Removing a delegate that was never added does nothing.
            if (lookup.TryGetValue(rhs, out node))
            {
                lookup.Remove(rhs);
                delegates.Remove(node);
            }
        }

        public void Call()
        {
            LinkedListNode<Action> current = delegates.First;
            while (current != null)
            {
                LinkedListNode<Action> next = current.Next;
                current.Value();
                // Next is read again after the callback returns, so a callback added during Call
                // is reached in the same pass. A callback that removes itself leaves its node
                // detached with Next null, so the pass goes on from the node that followed it.
                current = current.List != null ? current.Next : next;
            }
        }
    }


    /// <summary>
    /// Works the same as FastAction, except that Call passes its one argument to every callback.
    /// </summary>
    public class FastAction<A>
    {
        private LinkedList<Action<A>> delegates = new LinkedList<Action<A>>();
        private Dictionary<Action<A>, LinkedListNode<Action<A>>> lookup = new Dictionary<Action<A>, LinkedListNode<Action<A>>>();
            
        public void Add(Action<A> rhs)
        {
            if (lookup.ContainsKey(rhs))
                return;

            var node = delegates.AddLast(rhs);
            lookup[rhs] = node;
        }
        
        public void Remove(Action<A> rhs)
        {
            LinkedListNode<Action<A>> node;
            if (lookup.TryGetValue(rhs, out node))
            {
                lookup.Remove(rhs);
                delegates.Remove(node);
            }
        }

        public void Call(A a)
        {
            LinkedListNode<Action<A>> current = delegates.First;
            while (current != null)
            {
                LinkedListNode<Action<A>> next = current.Next;
                // An exception from a callback leaves Call at once, so the later callbacks in that
                // pass don't run.
                current.Value(a);
                // This uses the same traversal rule as the argument-free Call above.
                current = current.List != null ? current.Next : next;
            }
        }
    }


    /// <summary>
    /// Works the same as the versions above, but with two arguments passed to each callback.
    /// </summary>
    public class FastAction<A, B>
    {
        private LinkedList<Action<A, B>> delegates = new LinkedList<Action<A, B>>();
        private Dictionary<Action<A, B>, LinkedListNode<Action<A, B>>> lookup = new Dictionary<Action<A, B>, LinkedListNode<Action<A, B>>>();

        public void Add(Action<A, B> rhs)
        {
            if (lookup.ContainsKey(rhs))
                return;

            var node = delegates.AddLast(rhs);
            lookup[rhs] = node;
        }

        public void Remove(Action<A, B> rhs)
        {
            LinkedListNode<Action<A, B>> node;
            if (lookup.TryGetValue(rhs, out node))
            {
                lookup.Remove(rhs);
                delegates.Remove(node);
            }
        }

        public void Call(A a, B b)
        {
            LinkedListNode<Action<A, B>> current = delegates.First;
            while (current != null)
            {
                LinkedListNode<Action<A, B>> next = current.Next;
                current.Value(a, b);
                current = current.List != null ? current.Next : next;
            }
        }
    }


    /// <summary>
    /// Works the same as the versions above, but with three arguments passed to each callback.
    /// </summary>
    public class FastAction<A, B, C>
    {
        private LinkedList<Action<A, B, C>> delegates = new LinkedList<Action<A, B, C>>();
        private Dictionary<Action<A, B, C>, LinkedListNode<Action<A, B, C>>> lookup = new Dictionary<Action<A, B, C>, LinkedListNode<Action<A, B, C>>>();

        public void Add(Action<A, B, C> rhs)
        {
            if (lookup.ContainsKey(rhs))
                return;

            var node = delegates.AddLast(rhs);
            lookup[rhs] = node;
        }

        public void Remove(Action<A, B, C> rhs)
        {
            LinkedListNode<Action<A, B, C>> node;
            if (lookup.TryGetValue(rhs, out node))
            {
                lookup.Remove(rhs);
                delegates.Remove(node);
            }
        }

        public void Call(A a, B b, C c)
        {
            LinkedListNode<Action<A, B, C>> current = delegates.First;
            while (current != null)
            {
                LinkedListNode<Action<A, B, C>> next = current.Next;
                current.Value(a, b, c);
                current = current.List != null ? current.Next : next;
            }
        }
    }
}
