/*
 * Checked list box whose check marks change only under its own code's control. The ItemCheck
 * handler reverts every change made while mIgnoreSelectedChanged is false, so ordinary clicks and
 * key presses leave the marks as they are. The mouse-down handler toggles an item only when the
 * pointer is in the 16-pixel strip at the item's left edge. AddItem, SetAllItemsChecked and
 * MoveSelectedItem set the flag around their own changes, and MoveSelectedItem reorders the
 * selected item while keeping its check state.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CALVERENCommon.ExceptionLog;

namespace ValtaVan.ExtCheckedListBox
{
    public class ExtCheckedListBox : CheckedListBox
    {
        /// <summary>
        /// Enum that identifies which way we are moving the selected item.
        /// Up is 1 position up, Bottom is the last item
        /// </summary>
        public enum Direction
        {
            TOP,
            UP,
            DOWN,
            BOTTOM
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// While true, check changes go through; while false, OnItemCheck cancels them. Each method
        /// that changes marks sets it true first and back to false afterwards.
        /// </summary>
        private bool mIgnoreSelectedChanged = false;

        public ExtCheckedListBox()

        {
            this.InitializeComponent();
            this.ItemCheck += new ItemCheckEventHandler(this.OnItemCheck);
            this.MouseDown += new MouseEventHandler(this.OnMouseDown);
            this.mIgnoreSelectedChanged = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.Size = new System.Drawing.Size(120, 94);

            this.ResumeLayout(false);
        }

        public void MoveSelectedItem(Direction direction)
        {
            try
            {
                // With no selection nothing happens, and count is captured before the list changes
                // so that BOTTOM can use it.
                int index = this.SelectedIndex;
                int count = Items.Count;
                if (index == -1)
                {
                    return;
                }

                this.mIgnoreSelectedChanged = true;

                switch (direction)
                {
                    case Direction.TOP:
                        if (index > 0)
                        {
                            // Each move inserts a copy of the item, removes the original and then
                            // reapplies the saved check state, because Insert adds the copy
                            // unchecked.
                            bool theChecked = GetItemChecked(index);
                            Items.Insert(0, this.SelectedItem);
                            // Inserting at 0 shifts the original from index to index + 1, so that
                            // position is the one removed.
                            Items.RemoveAt(index + 1);
                            SetItemChecked(0, theChecked);
                            this.SelectedIndex = 0;
                        }
                        break;
                    case Direction.UP:
                        if (index > 0)
                        {
                            bool theChecked = GetItemChecked(index);
                            // With A, B, C, D and C (2) selected, inserting at 1 gives A, C, B, C,
                            // D, and removing 3 leaves A, C, B, D.
                            Items.Insert(index - 1, this.SelectedItem);
                            Items.RemoveAt(index + 1);
                            SetItemChecked((index - 1), theChecked);
                            this.SelectedIndex = index - 1;
                        }
                        break;
                    case Direction.DOWN:
                        if (index < count - 1)
                        {
                            bool theChecked = GetItemChecked(index);
                            // The copy goes in after the next item: with B (1) selected, inserting
                            // at 3 gives A, B, C, B, D, and removing 1 leaves A, C, B, D with B at
                            // 2.
                            Items.Insert(index + 2, this.SelectedItem);
                            Items.RemoveAt(index);
                            SetItemChecked((index + 1), theChecked);
                            this.SelectedIndex = index + 1;
                        }
                        break;
                    case Direction.BOTTOM:
                        if (index < count - 1)
                        {
                            bool theChecked = GetItemChecked(index);
                            // Add places the copy at index count, and removing the original brings
                            // it to count - 1, the last index.
                            Items.Add(this.SelectedItem, theChecked);
                            Items.RemoveAt(index);
                            SetItemChecked((count - 1), theChecked);
                            this.SelectedIndex = count - 1;
                        }
                        break;
                }

                this.mIgnoreSelectedChanged = false;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("An exception occurred! (ExtCheckedListBox.MoveSelectedItem) ", ex);
            }
        }

        public void AddItem(object item, bool bChecked)
        {
            try
            {
                this.mIgnoreSelectedChanged = true;
                Items.Add(item, bChecked);
                this.mIgnoreSelectedChanged = false;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("An exception occurred! (ExtCheckedListBox.AddItem) ", ex);
            }
        }

        public void SetAllItemsChecked(bool bChecked)
        {
            try
            {
                this.mIgnoreSelectedChanged = true;

                for (int i = 0; i < Items.Count; ++i)
                {
                    SetItemChecked(i, bChecked);
                }

                this.mIgnoreSelectedChanged = false;

            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("An exception occurred! (ExtCheckedListBox.SetAllItemsChecked) ", ex);
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        private void OnItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            try
            {
                // Setting NewValue back to CurrentValue cancels the change, which covers mouse
                // clicks and the Space key whenever the flag is false.
                if (!this.mIgnoreSelectedChanged)
                {
                    e.NewValue = e.CurrentValue;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("An exception occurred! (ExtCheckedListBox.ItemCheck) ", ex);
            }
        }

        private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // The pointer position comes from Cursor, converted to client coordinates, rather
                // than from the event arguments.
                Point pt = this.PointToClient(Cursor.Position);

                for (int i = 0; i < Items.Count; ++i)
                {
                    Rectangle recItem = GetItemRectangle(i);
                    // Only the leftmost 16 pixels of an item count as a hit; a click anywhere else
                    // leaves its mark unchanged.
                    recItem.Width = 16;
                    if (recItem.Contains(pt))
                    {
                        this.mIgnoreSelectedChanged = true;
                        // The flag lets this toggle past OnItemCheck, and the loop stops at the
                        // first item hit.
                        bool bCheck = !GetItemChecked(i);
                        SetItemChecked(i, bCheck);
                        this.mIgnoreSelectedChanged = false;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("An exception occurred! (ExtCheckedListBox.OnMouseDown) ", ex);
            }
        }
    }
}
