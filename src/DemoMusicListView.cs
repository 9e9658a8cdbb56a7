/*
 * Fills an Endgame.ListView with song file names and turns an activated row into a song choice.
 * AddItem clears the view, adds a single column and adds one row per name. The row index goes
 * either to the DJ screen, when ScreenStatus is 7, or to DemoMusicControl.ExitListViewPage. When
 * exactly two names are given, a blank third row is appended, and activating it is ignored.
 */
using UnityEngine;
using System;
using System.Runtime.CompilerServices;
using Endgame;

public class DemoMusicListView : MonoBehaviour {
    public Endgame.ListView ListView;
	/// <summary>
	/// True while a blank filler row sits at index 2.
	/// </summary>
	private	bool hasBlankRow;
	private void Start () {
		ListView.ItemActivate += OnItemActivated;
	}
	
	private void Update () {
		
	}

	private void AddColumnHeader(string title) {
	   Endgame.ColumnHeader columnHeader = new Endgame.ColumnHeader();
	   columnHeader.Text = title;
	   columnHeader.Width = 965;
	   ListView.Columns.Add(columnHeader);
	}

	private void AddListViewItem(string name) {
	   ListView.Items.Add(new Endgame.ListViewItem(name));
	}

	public void AddItem(string[] filename) {
		clear();

		ListView.SuspendLayout();
		AddColumnHeader("File Name");
		ListView.ResumeLayout();
	   
		ListView.SuspendLayout();
		if(filename.Length != 2) {
			hasBlankRow = false;
			for(int k=0; k < filename.Length; k++) {
				AddListViewItem(filename[k]);
			}
		}
		else {// if filename.Length == 2
			// Exactly two names get an extra empty row. OnItemActivated ignores index 2 through
			// hasBlankRow.
			hasBlankRow = true;
			for(int k=0; k < filename.Length; k++) {
				AddListViewItem(filename[k]);
			}
			AddListViewItem(string.Empty);
		}
		ListView.ResumeLayout();
	}

	public void clear() {
		ListView.SuspendLayout();
		ListView.Columns.Clear();
		ListView.ResumeLayout();
	   
		ListView.SuspendLayout();
		ListView.Items.Clear();
		ListView.ResumeLayout();
	}
	
	private void OnItemActivated(object sender, EventArgs e) {
		Endgame.ListView listView = (Endgame.ListView)sender;
		// The first selected item is taken as the activated row.
		Endgame.ListViewItem listViewItem = listView.SelectedItems[0];
		if(hasBlankRow && listViewItem.Index == 2)
			return;
		// ScreenStatus 7 sends the choice to DemoDJControl2. Any other value sends it to the music
		// screen.
		if(DemoVar.ScreenStatus == 7) {
			DemoDJControl2 vDemoDJControl2 = Game.obj("Dj Screen").GetComponent<DemoDJControl2>();
			if(vDemoDJControl2 != null)
				vDemoDJControl2.PlayListMusic(listViewItem.Index);
		}
		else {
			DemoMusicControl vDemoMusicControl = Game.obj("Music screen").GetComponent<DemoMusicControl>();
			if(vDemoMusicControl != null)
				vDemoMusicControl.ExitListViewPage(listViewItem.Index);
		}
	}
}
