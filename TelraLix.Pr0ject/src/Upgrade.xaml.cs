using System.Windows;
using System.Windows.Controls;

namespace TelraLix.Pr0ject
{
	/// <summary>
	/// Interaction logic for Upgrade.xaml
	/// </summary>
	public partial class Upgrade : Window
	{
		/// <summary>
		/// Its XAML is an empty Grid, so the window shows no content.
		/// </summary>
		public Upgrade()
		{
			this.InitializeComponent();
		}
	}
}
