using System;
using System.Windows.Forms;
using System.IO;
using SurferBuddy.Properties;

namespace SurferBuddy.Controls{
	public class SuferbuffdyDataGrid : DataGridView{
		public string DataSourceCSVFile {
			get {
				return dataSourceCSVfile;
			}
			set {
				// Setting the same path again returns early.
				if (dataSourceCSVfile == value) return;
				dataSourceCSVfile = value;
				// Watches only this file name in its directory, and only for last-write changes.
				fileSystemWatcher.Path = Path.GetDirectoryName(dataSourceCSVfile);
				fileSystemWatcher.Filter = Path.GetFileName(dataSourceCSVfile);
				fileSystemWatcher.NotifyFilter = System.IO.NotifyFilters.LastWrite;
				// Changed comes on the grid's thread, one event at a time: on Mono's pool threads both events of
				// one save passed the guard below and read the registry at once, which then gave "" (a blank list).
				fileSystemWatcher.SynchronizingObject = this;
				// Taken off first, so a new path leaves one handler, not one more.
				fileSystemWatcher.Changed -= FileSystemWatcher_Changed;
				fileSystemWatcher.Changed += FileSystemWatcher_Changed;
				// Events are enabled only if the file exists when the path is set.
				if (System.IO.File.Exists(dataSourceCSVfile)) {
					fileSystemWatcher.EnableRaisingEvents = true;
				} else {
					fileSystemWatcher.EnableRaisingEvents = false;
				}
			}
		}
		private string  dataSourceCSVfile = "";

		private FileSystemWatcher fileSystemWatcher = new FileSystemWatcher();

		public SuferbuffdyDataGrid(): base() {
			
		}

		protected override void Dispose(bool disposing) {
			if (disposing) fileSystemWatcher.Dispose();
			base.Dispose(disposing);
		}

		// Mono's grid adds an item to its bound table as soon as the new-row line is entered, shows
		// it as one more row and keeps it, blank, when left: a bound grid adds no item there.
		protected override void OnUserAddedRow(DataGridViewRowEventArgs e) {
			if (DataSource == null) base.OnUserAddedRow(e);
		}

		// Mono's grid takes a data-bound row out of its own list only, and not always the right
		// one: removing a row deletes its item from the bound table, which the grid follows. An
		// edit under way is ended first, or the grid misses the next row added to the table.
		protected override DataGridViewRowCollection CreateRowsInstance() {
			return new BoundRowCollection(this);
		}

		private class BoundRowCollection : DataGridViewRowCollection {
			public BoundRowCollection(DataGridView dataGridView) : base(dataGridView) {
			}

			public override void RemoveAt(int index) {
				if (!this[index].IsNewRow && this[index].DataBoundItem is System.Data.DataRowView item) {
					DataGridView.EndEdit();
					item.Delete();
				} else {
					base.RemoveAt(index);
				}
			}
		}

		private DateTime watchEventRaisedDate;
		private void FileSystemWatcher_Changed(object sender, FileSystemEventArgs e) {
			// The value is in seconds. One save can raise Changed several times, so events within
			// one second of the last reload are dropped.
			double seconds = (DateTime.Now - watchEventRaisedDate).TotalSeconds;
			if (seconds < 1) return;
			frmMain.main.ShowBalloonText(e.Name + " changed, reloading database.");
			if (ReloadRequestEvent != null) ReloadRequestEvent(this, e);
			watchEventRaisedDate = DateTime.Now;

		}

		public delegate void RequestReloadEventHandler(object sender, EventArgs e);
		public event RequestReloadEventHandler ReloadRequestEvent;
	}


}
