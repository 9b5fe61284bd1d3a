/*
 * Dialog that shows a caption, message and description, with the detail text in an expander. The
 * window height follows the expander state: 200 when collapsed, and the detail height plus 210,
 * capped at 375, when expanded.
 */
using System.Windows;
using System.Windows.Controls;

namespace Common
{
    /// <summary>
    /// DetailMessageBox.xaml 的交互逻辑
    /// </summary>
    public partial class DetailMessageBox : Window
    {
        public DetailMessageBox()
        {
            InitializeComponent();
        }

        public DetailMessageBox(string caption, string message, string description, string detailDescrption)
        {
            InitializeComponent();
            this.detailWin.Title = caption;
            this.Message.Text = message;
            this.Description.Text = description;
            this.MoreDeatail.Text = detailDescrption;
            // Set expanded before showing, then collapsed by the Loaded handler, so the window
            // opens collapsed.
            this.expander.IsExpanded = true;
            this.Loaded += new RoutedEventHandler(DetailMessageBox_Loaded);
        }

        void DetailMessageBox_Loaded(object sender, RoutedEventArgs e)
        {
            this.expander.IsExpanded = false;
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            // Example: detail text 100 high gives 310; 200 high gives 410, so 375 is used.
            if ((this.MoreDeatail.ActualHeight + 210) > 375)
            {
                this.detailWin.Height = 375;
            }
            else
            {
                this.detailWin.Height = this.MoreDeatail.ActualHeight + 210;
            }
        }

        private void Expander_Collapsed(object sender, System.Windows.RoutedEventArgs e)
        {
            this.detailWin.Height = 200;
        }
    }
}
