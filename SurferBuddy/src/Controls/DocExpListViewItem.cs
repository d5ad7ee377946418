/*
 * A list view item that carries a file path and a FileType. Creating one switches its group's
 * ListView to SmallIcon view, so the group must already belong to a ListView.
 */
using System.Windows.Forms;

namespace SurferBuddy.Controls
{
	public class DocExpListViewItem : ListViewItem
	{
		public DocExpListViewItem(string text, ListViewGroup group) : 
			base(text,group)
		{
			group.ListView.View = View.SmallIcon;
		}

		private string _Path;

		public string Path
		{
			get { return _Path; }
			set { _Path = value; }
		}

		private FileType _FileType;

		public FileType FileType
		{
			get { return _FileType; }
			set { _FileType = value; }
		}

        public View ViewFormat { get => viewFormat; set => viewFormat = value; }

        private View viewFormat;    
	}

	
}
