namespace KREG.View.UserControls
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Linq;
  using System.Runtime.CompilerServices;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Media;
  using System.Windows.Shapes;
  using System.Windows.Threading;
  using KREG.BusinessRules.Rules;
  using LiveCharts;
  using LiveCharts.Defaults;

  /// <summary>
  /// Interaction logic for WeightLengthChartControl.xaml.
  /// </summary>
  public partial class WeightLengthChartControl : INotifyPropertyChanged
  {
    /// <summary>
    /// Adjust axis to always include full range of lengths ( Minimum value has to 
    /// be larger then the value here ).
    /// </summary>
    private const int IncludeWholeMaxLängdklass = 1;
    /// <summary>
    /// Series the chart binds to. InitLimits fills the three band lists, and AddSample and
    /// RemoveSample move samples in and out of the valid and outlier lists.
    /// </summary>
    private ChartValues<ObservablePoint> _upperLimit;
    private ChartValues<ObservablePoint> _average;
    private ChartValues<ObservablePoint> _lowerLimit;
    private ChartValues<ObservablePoint> _validSamples;
    private ChartValues<ObservablePoint> _outliers;
    /// <summary>
    /// Default axis bounds from InitLimits, widened by the band's end points. ShrinkGraph never
    /// narrows the axes inside these.
    /// </summary>
    private double orgXMax;
    private double orgXMin;
    private double orgYMax;
    private double orgYMin;
    /// <summary>
    /// Set while a redraw is queued, so a burst of changes draws the chart once.
    /// </summary>
    private bool drawQueued;

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Gets or sets the upper limit list.
    /// </summary>
    /// <value>The upper limit.</value>
    public ChartValues<ObservablePoint> UpperLimit
    {
      get => this._upperLimit;

      set
      {
        if (Equals(this._upperLimit, value))
        {
          return;
        }

        this._upperLimit = value;
        this.OnPropertyChanged();
      }
    }

    /// <summary>
    /// Gets or sets the average list.
    /// </summary>
    /// <value>The average.</value>
    public ChartValues<ObservablePoint> Average
    {
      get => this._average;

      set
      {
        if (Equals(this._average, value))
        {
          return;
        }

        this._average = value;
        this.OnPropertyChanged();
      }
    }

    /// <summary>
    /// Gets or sets the lower limit list.
    /// </summary>
    /// <value>The lower limit.</value>
    public ChartValues<ObservablePoint> LowerLimit
    {
      get => this._lowerLimit;

      set
      {
        if (Equals(this._lowerLimit, value))
        {
          return;
        }

        this._lowerLimit = value;
        this.OnPropertyChanged();
      }
    }

    /// <summary>
    /// Gets or sets the valid sample list.
    /// </summary>
    /// <value>The valid samples.</value>
    public ChartValues<ObservablePoint> ValidSamples
    {
      get => this._validSamples;

      set
      {
        if (Equals(this._validSamples, value))
        {
          return;
        }

        this._validSamples = value;
        this.OnPropertyChanged();
      }
    }

    /// <summary>
    /// Gets or sets the outliers list.
    /// </summary>
    /// <value>The outliers.</value>
    public ChartValues<ObservablePoint> Outliers
    {
      get => this._outliers;

      set
      {
        if (Equals(this._outliers, value))
        {
          return;
        }

        this._outliers = value;
        this.OnPropertyChanged();
      }
    }

    private double _tolerance;

    /// <summary>
    /// Gets or sets the tolerance.
    /// </summary>
    /// <value>The tolerance.</value>
    public double Tolerance
    {
      get => this._tolerance;

      set
      {
        if (this._tolerance == value)
        {
          return;
        }

        this._tolerance = value;
        this.OnPropertyChanged();
      }
    }

    /// <summary>
    /// Gets or sets the faktor a.
    /// </summary>
    /// <value>The faktor a.</value>
    public double? FaktorA
    {
      get => this._faktorA;

      set
      {
        if (Nullable.Equals(this._faktorA, value))
        {
          return;
        }

        this._faktorA = value;
        this.OnPropertyChanged();
      }
    }

    /// <summary>
    /// Gets or sets the faktor b.
    /// </summary>
    /// <value>The faktor b.</value>
    public double? FaktorB
    {
      get => this._faktorB;

      set
      {
        if (Nullable.Equals(this._faktorB, value))
        {
          return;
        }

        this._faktorB = value;
        this.OnPropertyChanged();
      }
    }

    private double _xMax;
    private double _xMin;
    private double _yMin;
    private double _yMax;
    private double? _faktorA;
    private double? _faktorB;

    /// <summary>
    /// Gets or sets the maximum x ( length ).
    /// </summary>
    /// <value>The x maximum.</value>
    public double XMax
    {
      get => this._xMax;

      set
      {
        if (this._xMax == value)
        {
          return;
        }

        this._xMax = value;
        this.OnPropertyChanged();
      }
    }

    /// <summary>
    /// Gets or sets the minimum x ( length ).
    /// </summary>
    /// <value>The x minimum.</value>
    public double XMin
    {
      get => this._xMin;

      set
      {
        if (this._xMin == value)
        {
          return;
        }

        this._xMin = value;
        this.OnPropertyChanged();
      }
    }

    /// <summary>
    /// Gets or sets the minimum y ( weight ).
    /// </summary>
    /// <value>The y minimum.</value>
    public double YMin
    {
      get => this._yMin;

      set
      {
        if (this._yMin == value)
        {
          return;
        }

        this._yMin = value;
        this.OnPropertyChanged();
      }
    }

    /// <summary>
    /// Gets or sets the maximum y ( weight ).
    /// </summary>
    /// <value>The y maximum.</value>
    public double YMax
    {
      get => this._yMax;

      set
      {
        if (this._yMax == value)
        {
          return;
        }

        this._yMax = value;
        this.OnPropertyChanged();
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="WeightLengthChartControl"/> class.
    /// </summary>
    public WeightLengthChartControl()
    {
      // The lists and axis bounds are set before InitializeComponent so the XAML bindings start
      // from non-null series and a 0..1 range.
      this.ValidSamples = new ChartValues<ObservablePoint>();
      this.Outliers = new ChartValues<ObservablePoint>();
      this.UpperLimit = new ChartValues<ObservablePoint>();
      this.Average = new ChartValues<ObservablePoint>();
      this.LowerLimit = new ChartValues<ObservablePoint>();
      this.XMax = 1;
      this.XMin = 0;
      this.YMax = 1;
      this.YMin = 0;

      this.InitializeComponent();

      this.DataContext = this;

      // The series and axes are drawn on ChartCanvas, again after any of them changes.
      this.PropertyChanged += (sender, e) => this.QueueDraw();
      foreach (var series in new[] { this.UpperLimit, this.Average, this.LowerLimit, this.ValidSamples, this.Outliers })
      {
        series.CollectionChanged += (sender, e) => this.QueueDraw();
      }

      this.ChartCanvas.SizeChanged += (sender, e) => this.QueueDraw();
    }

    /// <summary>
    /// Do all pre calculations and initialize the user control so that it can
    /// immediatly accept new samples without any bonus calculations.
    /// </summary>
    /// <param name="faktorA">Faktor a in formula.</param>
    /// <param name="faktorB">Faktor b in formula.</param>
    /// <param name="tolerance">Tolerance in decimal percent.</param>
    /// <param name="minWeight">Minimum weight.</param>
    /// <param name="maxWeight">Maximum weight.</param>
    /// <param name="minLength">Minimum length.</param>
    /// <param name="maxLength">Maximum length.</param>
    public void InitLimits(double? faktorA, double? faktorB, double tolerance, double? minWeight, double? maxWeight, int? minLength, int? maxLength)
    {
      // Defaults when no limits are given: weight 0 to 20, length 0 to 110.
      minWeight = minWeight ?? 0;
      maxWeight = maxWeight ?? 20;
      minLength = minLength ?? 0;
      maxLength = maxLength ?? 110;

      this.FaktorA = faktorA;
      this.FaktorB = faktorB;
      this.Tolerance = tolerance;
      // Each bound is kept twice: the live axis value and the org default that ShrinkGraph falls
      // back to.
      this.XMax = maxLength.Value;
      this.orgXMax = maxLength.Value;
      this.XMin = minLength.Value;
      this.orgXMin = minLength.Value;
      this.YMax = maxWeight.Value;
      this.orgYMax = maxWeight.Value;
      this.YMin = minWeight.Value;
      this.orgYMin = minWeight.Value;

      // Without both factors no band is drawn and the axes keep the given range.
      if (this.FaktorA == null || this.FaktorB == null)
      {
        return;
      }

      // Runs to maxLength + 1 inclusive, one point past the axis end; min 0 and max 110 give 112
      // points. Points are appended, so call Clear before initializing again.
      for (var length = minLength.Value; length <= maxLength + 1; length++)
      {
        var lAverage = BusinessRulesRegisterFiske.CalculateWeight(length, (double)faktorA.Value, (double)faktorB.Value);
        // Tolerance is a fraction: expected 10 with tolerance 0.2 gives upper 12 and lower 8.
        var lUpper = lAverage * (1 + tolerance);
        var lLower = lAverage * (1 - tolerance);

        this.UpperLimit.Add(new ObservablePoint(length, lUpper));
        this.Average.Add(new ObservablePoint(length, lAverage));
        this.LowerLimit.Add(new ObservablePoint(length, lLower));
        
        // The upper limit at maxLength and the lower limit at minLength widen the default view so
        // the band's ends fit inside it.
        if (length == maxLength)
        {
          this.AdjustOrgXY(length, lUpper);
        }
        
        if (length == minLength)
        {
          this.AdjustOrgXY(length, lLower);
        }
      }
    }

    /// <summary>
    /// Adds new samples to correct list, expands XY-axis and calculates outliers.
    /// </summary>
    /// <param name="length">Fishes length.</param>
    /// <param name="weight">Fishes weight.</param>
    public void AddSample(double length, double weight)
    {
      // Without factors there is nothing to test against, so every sample counts as valid and the
      // axes are not widened.
      if (this.FaktorA == null || this.FaktorB == null)
      {
        this.ValidSamples.Add(new ObservablePoint(length, weight));
        return;
      }

      // Axes widen for outliers as well as for valid samples.
      this.ExpandGraph(length, weight);

      if (this.CheckOutlier(length, weight))
      {
        this.Outliers.Add(new ObservablePoint(length, weight));
        return;
      }

      this.ValidSamples.Add(new ObservablePoint(length, weight));
    }

    /// <summary>
    /// Removes a sample from the list that it was added to ( either valid or outlier ) and does shrinks XY-axis.
    /// </summary>
    /// <param name="length">Fishes length.</param>
    /// <param name="weight">Fishes weight.</param>
    public void RemoveSample(double length, double weight)
    {
      // Exact double match in both lists; with duplicates only the first equal point in each list
      // is removed. The axes are then recomputed from what remains.
      this.Outliers.Remove(this.Outliers.FirstOrDefault(o => o.X.Equals(length) && o.Y.Equals(weight)));
      this.ValidSamples.Remove(this.ValidSamples.FirstOrDefault(v => v.X.Equals(length) && v.Y.Equals(weight)));

      this.ShrinkGraph();
    }

    /// <summary>
    /// Clears the graph.
    /// </summary>
    public void Clear()
    {
      // Resets the live axes to 0..1; the org defaults stay until the next InitLimits.
      this.XMax = 1;
      this.XMin = 0;
      this.YMax = 1;
      this.YMin = 0;
      this.Tolerance = 0;
      this.FaktorA = null;
      this.FaktorB = null;
      this.UpperLimit.Clear();
      this.Average.Clear();
      this.LowerLimit.Clear();
      this.ValidSamples.Clear();
      this.Outliers.Clear();
    }

    /// <summary>
    /// Raises the <see cref="PropertyChanged"/> event.
    /// </summary>
    /// <param name="propertyName">Name of the changed property.</param>
    protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
      this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Checks outlier sample.
    /// </summary>
    /// <param name="length">Fishes length.</param>
    /// <param name="weight">Fishes weight.</param>
    /// <returns>Outlier status</returns>
    private bool CheckOutlier(double length, double weight)
    {
      // Limits are inclusive: with expected 10 and tolerance 0.1, weights 9 to 11 are valid and
      // 11.01 is an outlier.
      return weight > BusinessRulesRegisterFiske.CalculateWeight(length, (double)this.FaktorA, (double)this.FaktorB) * (1.0 + this.Tolerance)
             || weight < BusinessRulesRegisterFiske.CalculateWeight(length, (double)this.FaktorA, (double)this.FaktorB) * (1.0 - this.Tolerance);
    }

    /// <summary>
    /// Expand axis according to sample
    /// </summary>
    /// <param name="length">Fishes length.</param>
    /// <param name="weight">Fishes weight.</param>
    private void ExpandGraph(double length, double weight)
    {
      if (length < this.XMin)
      {
        this.XMin = length;
      }

      if (length > this.XMax)
      {
        this.XMax = length;
      }

      if (weight < this.YMin)
      {
        this.YMin = weight;
      }

      if (weight > this.YMax)
      {
        this.YMax = weight;
      }
    }

    /// <summary>
    /// Adjust org XY default chart size.
    /// </summary>
    /// <param name="length">The length.</param>
    /// <param name="weight">The weight.</param>
    private void AdjustOrgXY(double length, double weight)
    {
      // Widens the defaults and the live axes together so the first view shows the point.
      if (length < this.orgXMin)
      {
        this.orgXMin = length;
      }

      if (length > this.orgXMax)
      {
        this.orgXMax = length;
      }

      if (weight < this.orgYMin)
      {
        this.orgYMin = weight;
      }

      if (weight > this.orgYMax)
      {
        this.orgYMax = weight;
      }

      this.ExpandGraph(length, weight);
    }

    /// <summary>
    /// Shrinks the axis if nessesary.
    /// </summary>
    private void ShrinkGraph()
    {
      // Band points are included, so while a band is drawn the axes always cover the whole curve.
      var allPoints = this.Outliers.Union(this.ValidSamples).Union(this.Average).Union(this.UpperLimit).Union(this.LowerLimit).ToList();

      // With no points at all, fall back to the default bounds.
      if (allPoints.Count == 0)
      {
        this.XMax = this.orgXMax;
        this.XMin = this.orgXMin;
        this.YMax = this.orgYMax;
        this.YMin = this.orgYMin;
        return;
      }

      // Sorted descending, so First is the largest and Last the smallest value.
      var lengths = allPoints.OrderByDescending(p => p.X).Select(p => p.X).ToList();
      var weights = allPoints.OrderByDescending(p => p.Y).Select(p => p.Y).ToList();

      // The axes never shrink inside the org defaults.
      this.XMax = lengths.First() > this.orgXMax ? lengths.First() : this.orgXMax;
      this.XMin = lengths.Last() < this.orgXMin ? lengths.Last() : this.orgXMin;
      this.YMax = weights.First() > this.orgYMax ? weights.First() : this.orgYMax;
      this.YMin = weights.Last() < this.orgYMin ? weights.Last() : this.orgYMin;
    }

    private void QueueDraw()
    {
      if (this.drawQueued)
      {
        return;
      }

      this.drawQueued = true;
      this.Dispatcher.BeginInvoke(new Action(this.DrawChart), DispatcherPriority.Render);
    }

    /// <summary>
    /// Draws the band as lines (limits grey, average black) and the samples as dots (valid blue,
    /// outliers red), scaled to the current axes.
    /// </summary>
    private void DrawChart()
    {
      this.drawQueued = false;
      this.ChartCanvas.Children.Clear();
      if (this.XMax <= this.XMin || this.YMax <= this.YMin)
      {
        return;
      }

      var width = this.ChartCanvas.ActualWidth;
      var height = this.ChartCanvas.ActualHeight;
      Point ToCanvas(ObservablePoint p) => new Point(
        (p.X - this.XMin) / (this.XMax - this.XMin) * width,
        height - ((p.Y - this.YMin) / (this.YMax - this.YMin) * height));

      foreach (var line in new[] { Tuple.Create(this.UpperLimit, Brushes.Gray), Tuple.Create(this.Average, Brushes.Black), Tuple.Create(this.LowerLimit, Brushes.Gray) })
      {
        this.ChartCanvas.Children.Add(new Polyline { Points = new PointCollection(line.Item1.Select(ToCanvas)), Stroke = line.Item2, StrokeThickness = 2 });
      }

      foreach (var samples in new[] { Tuple.Create(this.ValidSamples, Brushes.SteelBlue), Tuple.Create(this.Outliers, Brushes.Red) })
      {
        foreach (var point in samples.Item1.Select(ToCanvas))
        {
          var dot = new Ellipse { Width = 8, Height = 8, Fill = samples.Item2 };
          Canvas.SetLeft(dot, point.X - 4);
          Canvas.SetTop(dot, point.Y - 4);
          this.ChartCanvas.Children.Add(dot);
        }
      }
    }
  }
}
