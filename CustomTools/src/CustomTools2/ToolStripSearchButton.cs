using System.Windows.Forms;

namespace CustomTools2
{
		#region Class ToolStripSearchButton
		// The toolbar button for a search
		public class ToolStripSearchButton : ToolStripButton
		{
			// Contents
			public string UrlAddress;

			// Constructor
			public ToolStripSearchButton()
			{
			}

			/// <summary>
			/// Reads and writes the public UrlAddress field, so both names always show the same
			/// value.
			/// </summary>
			public string Url
			{
				get
				{
					return UrlAddress;
				}
				set
				{
					UrlAddress=value;
				} 
			}
		}
		#endregion
	}
