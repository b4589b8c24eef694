namespace KREG.View.UserControls
{
  using System.Collections.ObjectModel;
  using System.ComponentModel;
  using System.Runtime.CompilerServices;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;

  using KREG.Common.Enums;

  /// <summary>
  /// Class for controlling the <see cref="MalbildOverviewControl"/> usercontrol.
  /// </summary>
  public partial class MalbildOverviewControl : INotifyPropertyChanged
  {
    /// <summary>
    /// Definition of the MalbildCollectionDependencyProperty.
    /// </summary>
    public static readonly DependencyProperty MalbildCollectionDependencyProperty = DependencyProperty.Register(nameof(MalbildItemSource), typeof(ObservableCollection<MalbildData>), typeof(MalbildOverviewControl));

    /// <summary>
    /// Definition of the VisningslageDependencyProperty.
    /// </summary>
    public static readonly DependencyProperty VisningslageDependencyProperty = DependencyProperty.Register(nameof(Visningslage), typeof(MalbildVisningsLage), typeof(MalbildOverviewControl));

    /// <summary>
    /// Definition of the RubrikDependencyProperty.
    /// </summary>
    public static readonly DependencyProperty RubrikDependencyProperty = DependencyProperty.Register(nameof(Rubrik), typeof(string), typeof(MalbildOverviewControl));

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Gets or sets the set with malbild objects to be displayed.
    /// </summary>
    /// <value>The malbild item source.</value>
    public ObservableCollection<MalbildData> MalbildItemSource
    {
      get => (ObservableCollection<MalbildData>)this.GetValue(MalbildCollectionDependencyProperty);

      // WPF bindings and styles write through SetValue and skip this setter, so PropertyChanged
      // fires only for assignments made in code.
      set
      {
        if (Equals(this.MalbildItemSource, value))
        {
          return;
        }

        this.SetValue(MalbildCollectionDependencyProperty, value);
        this.OnPropertyChanged();
      }
    }

    /// <summary>
    /// Gets or sets visningsläge.
    /// </summary>
    /// <value>The visningslage.</value>
    public MalbildVisningsLage Visningslage
    {
      get => (MalbildVisningsLage)this.GetValue(VisningslageDependencyProperty);

      set
      {
        if (this.Visningslage == value)
        {
          return;
        }

        this.SetValue(VisningslageDependencyProperty, value);
        this.OnPropertyChanged();
      }
    }

    /// <summary>
    /// Gets or sets rubrik.
    /// </summary>
    /// <value>The rubrik.</value>
    public string Rubrik
    {
      get => (string)this.GetValue(RubrikDependencyProperty);

      set
      {
        if (string.Equals(this.Rubrik, value, System.StringComparison.Ordinal))
        {
          return;
        }

        this.SetValue(RubrikDependencyProperty, value);
        this.OnPropertyChanged();
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MalbildOverviewControl"/> class.
    /// </summary>
    public MalbildOverviewControl()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// Marks the wheel event handled and raises a new one on the sender's parent, so scrolling over
    /// the inner control moves the outer container. The sender must be a Control; without a logical
    /// parent the wheel input is dropped.
    /// </summary>
    private void Mouse_previewMouseWheel(object sender, MouseWheelEventArgs e)
    {
      // An event already handled elsewhere is left alone.
      if (e.Handled)
      {
        return;
      }

      e.Handled = true;
      var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
      {
        RoutedEvent = MouseWheelEvent,
        Source = sender
      };

      (((Control)sender).Parent as UIElement)?.RaiseEvent(eventArg);
    }

    /// <summary>
    /// Refresh chart
    /// </summary>
    public void RefreshLkBarChart()
    {
      // Rebuilds the bar chart from the current source and display mode.
      MalbildBarChartControl.RefreshLkBarChartFromMalbildsData(this.MalbildBarChart, this.MalbildItemSource, this.Visningslage);
    }

    /// <summary>
    /// Raises the <see cref="PropertyChanged"/> event.
    /// </summary>
    /// <param name="propertyName">Name of the changed property.</param>
    protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
      this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
