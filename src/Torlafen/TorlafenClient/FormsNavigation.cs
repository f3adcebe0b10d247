/*
 * Keeps a browser-style back/forward history of docked panels. mActPanel is the current panel,
 * mPrevStack holds the panels behind it and mNextStack the panels ahead of it. GetPrev and GetNext
 * push the current panel onto the opposite stack and pop the target. Insert and Activate make a
 * panel current and drop the forward history. Callers should check ExistsPrev or ExistsNext first,
 * because GetPrev, GetNext and DeleteAct pop without checking, and Pop throws on an empty stack.
 */
#region

using System.Collections.Generic;
using WeifenLuo.WinFormsUI.Docking;

#endregion

namespace Torlafen.TorlafenClient
{
    internal class FormsNavigation : System.IDisposable
    {
        private Stack<IDockContent> mNextStack = new Stack<IDockContent>();
        private Stack<IDockContent> mPrevStack = new Stack<IDockContent>();
        /// <summary>
        /// Scratch stack for RemoveFromStack, which parks the popped panels here so it can restore
        /// their order.
        /// </summary>
        private Stack<IDockContent> mTmp = new Stack<IDockContent>();
        private IDockContent mActPanel;
        public void Dispose()
        {
            mNextStack.Clear();
            mPrevStack.Clear();
        }
        public IDockContent ReadPrev()
        {
            if (mPrevStack.Count == 0) return null;
            return mPrevStack.Peek();
        }
        public IDockContent GetPrev()
        {
            if (mActPanel != null) mNextStack.Push(mActPanel);
            mActPanel = mPrevStack.Pop();
            return mActPanel;
        }
        public IDockContent GetNext()
        {
            if (mActPanel != null) mPrevStack.Push(mActPanel);
            mActPanel = mNextStack.Pop();
            return mActPanel;
        }
        public IDockContent Insert(IDockContent panel)
        {
            if (mActPanel != null)
            {
                mPrevStack.Push(mActPanel);
                // Forward history is cleared only when a current panel existed.
                mNextStack.Clear();
            }
            mActPanel = panel;
            return mActPanel;
        }
        public IDockContent DeleteAct()
        {
            // The current panel is dropped and is not pushed anywhere, so it leaves the history
            // completely.
            mActPanel = mPrevStack.Pop();
            return mActPanel;
        }
        public IDockContent Delete(IDockContent panel)
        {
            if (panel == mActPanel)
            {
                // A deleted current panel falls back to the previous panel, then the next one,
                // then null.
                if (ExistsPrev()) mActPanel = mPrevStack.Pop();
                else
                if (ExistsNext()) mActPanel = mNextStack.Pop();
                else
                    mActPanel = null;
            }
            else
            {
                if (!RemoveFromStack(mPrevStack, panel)) RemoveFromStack(mNextStack, panel);
            }
            return mActPanel;
        }
        public IDockContent Activate(IDockContent panel)
        {
            if (panel == mActPanel) return panel;
            if (!mPrevStack.Contains(panel) && !mNextStack.Contains(panel))
            {
                mNextStack.Clear();
                return Insert(panel);
            }
            // Example: prev=[A,B] with B on top, act=C, Activate(A): A is removed from prev, then
            // C is pushed, giving prev=[B,C] and act=A.
            if (ExistsPrev(panel))
            {
                RemoveFromStack(mPrevStack, panel);
                mNextStack.Clear();
                return Insert(panel);
            }
            if (ExistsNext(panel))
            {
                // Clearing the forward stack also removes the panel from it before the panel
                // becomes current.
                mNextStack.Clear();
                return Insert(panel);
            }
            return mActPanel;
        }
        public bool ExistsNext(IDockContent panel) { return mNextStack.Count > 0 && mNextStack.Contains(panel); }
        public bool ExistsNext() { return mNextStack.Count > 0; }
        public bool ExistsPrev() { return mPrevStack.Count > 0; }
        public bool ExistsPrev(IDockContent panel) { return mPrevStack.Count > 0 && mPrevStack.Contains(panel); }
        public void Clear()
        {
            mPrevStack.Clear();
            mNextStack.Clear();
            mActPanel = null;
        }
        private bool RemoveFromStack(Stack<IDockContent> stack, IDockContent dc)
        {
            if (!stack.Contains(dc)) return false;
            if (stack.Peek() == dc)
            {
                stack.Pop();
                return true;
            }
            // Pops down to the first match and discards it. The panels above it go to mTmp and are
            // pushed back in their original order.
            while (stack.Count > 0)
            {
                var panel = stack.Pop();
                if (panel == dc)
                    break;
                mTmp.Push(panel);
            }
            while (mTmp.Count > 0)
            {
                stack.Push(mTmp.Pop());
            }
            return true;
        }
    }
}
