// Stand-in for Endgame.ListView, the third-party list control of the song lists: columns, items,
// the selected items and the ItemActivate event that the host's "pick row" raises.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Endgame
{
    public class ColumnHeader
    {
        public string Text;
        public int Width;
    }

    public class ListViewItem
    {
        public string Text;
        public int Index;
        public ListViewItem(string text) { Text = text; }
    }

    public class ListViewItemCollection : List<ListViewItem>
    {
        public new void Add(ListViewItem item)
        {
            item.Index = Count;
            base.Add(item);
        }
    }

    public class ListView : MonoBehaviour
    {
        public List<ColumnHeader> Columns = new List<ColumnHeader>();
        public ListViewItemCollection Items = new ListViewItemCollection();
        public List<ListViewItem> SelectedItems = new List<ListViewItem>();
        public event EventHandler ItemActivate;

        public void SuspendLayout() { }

        string shown = "";

        public void ResumeLayout()
        {
            string text = string.Join(", ", Items.ConvertAll(i => i.Text));
            if (Items.Count > 0 && text != shown) Engine.Log("list " + name + ": " + text);
            shown = text;
        }

        // The host's "pick row": selects the item and activates it.
        public void Activate(int row)
        {
            SelectedItems = new List<ListViewItem> { Items[row] };
            if (ItemActivate != null) ItemActivate(this, EventArgs.Empty);
        }
    }
}
