/*
 * Code-behind that loads the XAML and gives each new view its own StatisticViewModel.
 */
using System.Windows.Controls;
using StatisticModule.ViewModels;

namespace StatisticModule.Views
{
    public partial class StatisticView : UserControl
    {
        public StatisticView()
        {
            InitializeComponent();
            DataContext = new StatisticViewModel();
        }
    }
}
