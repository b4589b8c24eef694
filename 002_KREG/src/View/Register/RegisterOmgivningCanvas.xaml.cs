/*
 * Code-behind for a WPF canvas where surroundings data is registered for observations: substrate,
 * vegetation, damage, disturbance, deployment and retrieval parameters, and observation info. Most
 * button handlers show a busy cursor and pass the clicked row (from the button's Tag) or the
 * request to RegisterOmgivningVm, which holds the data. The tab buttons hide all four detail
 * grids, set one State flag and show one grid, and they do nothing while no observation is
 * selected. When GPS auto-update is on in the settings, a timer repeatedly starts a static
 * BackgroundWorker that asks the view model for the current position, until CloseRoutine stops it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Services;
using KREG.View.Interface;
using KREG.ViewModels.Common;
using KREG.ViewModels.Register;

namespace KREG.View.Register
{
  public partial class RegisterOmgivningCanvas : ICanvas, INotifyPropertyChanged
  {
    /// <summary>
    /// Parameter type id that HydroMetroButton_OnClick checks together with Bottensikt to block
    /// editing of that parameter.
    /// </summary>
    private const int SiktdjupParameter = 8;
    /// <summary>
    /// Marker value that ToggleButton_OnChecked saves when the check box is ticked.
    /// </summary>
    private const decimal Bottensikt = -9999;
    /// <summary>
    /// Compared as a string with the GpsAutoUpdateEnabled setting, so any other setting value turns
    /// GPS auto-update on.
    /// </summary>
    private const string GpsAutoUpdateNotEnabled = "false";
    private const string ErrorInGpsBackgroundWorker = "GPS Backgrund Worker Error";
    private const string KommentarFinns = "Kommentar finns";

    private readonly RegisterOmgivningVm RegisterOmgivningVm;

    /// <summary>
    /// Read by the tab buttons, whose DataContext is this canvas; HideAllTabs clears all five flags
    /// before a handler sets one of them again.
    /// </summary>
    public bool StateLaggning { get; set; }
    public bool StateVittjning { get; set; }
    public bool StateObsInfo { get; set; }
    public bool StateSkadaStorning { get; set; }
    public bool StateSubstratVegitation { get; set; }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Created only when GPS auto-update is on, so it stays null otherwise.
    /// </summary>
    private Timer Gpstimer;

    /// <summary>
    /// Set by CloseRoutine so that GpsWorkerCompleted no longer restarts the timer.
    /// </summary>
    private bool GpsStopped;

    /// <summary>
    /// Static, so every new canvas replaces it, and the static timer handler always starts the
    /// worker created most recently.
    /// </summary>
    private static System.ComponentModel.BackgroundWorker GpsBackGroundWorker;

    public RegisterOmgivningCanvas(RegisterOmgivningVm registerOmgivningVm)
    {
      RegisterOmgivningVm = registerOmgivningVm;
      // The named elements exist only after InitializeComponent, so the DataContext assignments
      // must follow it.
      InitializeComponent();
      MainGrid.DataContext = RegisterOmgivningVm;
      BtnLaggning.DataContext = this;
      BtnVittjning.DataContext = this;
      BtnObsInfo.DataContext = this;
      BtnSkadaStorning.DataContext = this;
      BtnSubstratVegitation.DataContext = this;
      // Sets button access, hides all tabs and then opens observation info if an observation is
      // selected.
      InitialState();
      SetTidTypState();
      InitGpsAutoUpdate();
      SetKommentarStatus();
    }

    public bool CloseRoutine()
    {
      // Validation runs only for the sections whose add buttons SetAccess enabled.
      if (BtnAddSubstrat.IsEnabled)
        RegisterOmgivningVm.ValidateSubstrat();
      if (BtnAddVegetation.IsEnabled)
        RegisterOmgivningVm.ValidateKarteringsmetod();
      // With GPS auto-update off the method returns here, so CheckObsInfoRegistered is not called
      // and the timer, which was never created, is not touched.
      if (App.KregSettings.GpsAutoUpdateEnabled == GpsAutoUpdateNotEnabled)
        return true;
      RegisterOmgivningVm.CheckObsInfoRegistered();
      GpsStopped = true;
      // Gpstimer is not null here because InitGpsAutoUpdate created it under the same setting
      // check.
      Gpstimer.Enabled = false;
      return true;
    }

    #region GuiEventHandling

    private void BtnDeleteSubstrat_OnClick(object sender, RoutedEventArgs e)
    {
      // Every row-level handler takes its item from the button's Tag; a Tag of the wrong type
      // arrives at the view model as null through the as cast.
      if (!(sender is Button btn))
        return;
      HandleCursor.SetBusyState();
      RegisterOmgivningVm.DeleteSubstrat(btn.Tag as KregOmgivningsSubstrat);
    }

    private void BtnAddSubstrat_OnClick(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button))
        return;
      HandleCursor.SetBusyState();
      RegisterOmgivningVm.AddSubstrat();
    }

    private void BtnAddVegetation_OnClick(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button))
        return;
      HandleCursor.SetBusyState();
      RegisterOmgivningVm.AddVegetation();
    }

    private void BtnDeleteVegetation_OnClick(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button btn))
        return;
      HandleCursor.SetBusyState();
      RegisterOmgivningVm.DeleteVegetation(btn.Tag as KregOmgivningsVegetation);
    }

    private void BtnKarteringsmetod_OnClick(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button))
        return;
      HandleCursor.SetBusyState();
      RegisterOmgivningVm.SelectKarteringsmetod();
    }

    private void BtnSkattadVegetation_OnClick(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button))
        return;
      HandleCursor.SetBusyState();
      RegisterOmgivningVm.SelectSkattadVegetation();
    }

    private void BtnPavaxtTradalger_OnClick(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button))
        return;
      HandleCursor.SetBusyState();
      RegisterOmgivningVm.SelectPavaxtTradalger();
    }

    private void BtnTackningsgrad_OnClick(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button))
        return;
      HandleCursor.SetBusyState();
      RegisterOmgivningVm.SelectTradalgTackningsgrad();
    }

    private void BtnVegetationInventeringsMetod_OnClick(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button))
        return;
      HandleCursor.SetBusyState();
      RegisterOmgivningVm.SelectInventeringsmetod();
    }

    private void BtnSubstratVegetation_OnClick(object sender, RoutedEventArgs e)
    {
      if (RegisterOmgivningVm.SelectedObservation == null)
        return;
      HandleCursor.SetBusyState();
      HideAllTabs();
      StateSubstratVegitation = true;
      GridSubstratVegetation.Visibility = Visibility.Visible;
      RegisterOmgivningVm.LoadSubstratVegetation();
    }

    private void BtnSkadaStorning_OnClick(object sender, RoutedEventArgs e)
    {
      if (RegisterOmgivningVm.SelectedObservation == null)
        return;
      HandleCursor.SetBusyState();
      HideAllTabs();
      StateSkadaStorning = true;
      GridSkadaStorning.Visibility = Visibility.Visible;
      RegisterOmgivningVm.LoadSkadaStorning();
    }

    /// <summary>
    /// Unlike the retrieval tab, the deployment tab also saves the selected observation after
    /// loading its parameter lists.
    /// </summary>
    private void BtnLaggning_OnClick(object sender, RoutedEventArgs e)
    {
      if (RegisterOmgivningVm.SelectedObservation == null)
        return;
      HandleCursor.SetBusyState();
      HideAllTabs();
      StateLaggning = true;
      RegisterOmgivningVm.LoadParamLists(CollectionOpportunity.Laggning);
      RegisterOmgivningVm.SaveSelectedObservation();
      GridOmgParam.Visibility = Visibility.Visible;
    }

    private void BtnVittjning_OnClick(object sender, RoutedEventArgs e)
    {
      if (RegisterOmgivningVm.SelectedObservation == null)
        return;
      HandleCursor.SetBusyState();
      HideAllTabs();
      StateVittjning = true;
      RegisterOmgivningVm.LoadParamLists(CollectionOpportunity.Vittjning);
      GridOmgParam.Visibility = Visibility.Visible;
    }

    private void BtnObsInfo_OnClick(object sender, RoutedEventArgs e)
    {
      if (RegisterOmgivningVm.SelectedObservation == null)
        return;
      HandleCursor.SetBusyState();
      HideAllTabs();
      StateObsInfo = true;
      // Observation info uses the deployment parameter lists, then loads its own data and
      // refreshes the comment marker.
      RegisterOmgivningVm.LoadParamLists(CollectionOpportunity.Laggning);
      RegisterOmgivningVm.LoadObsInfo();
      GridObsInfo.Visibility = Visibility.Visible;
      SetKommentarStatus();
    }

    private void BtnDeleteObs_OnClick(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button btn))
        return;
      HandleCursor.SetBusyState();
      // The row's DataContext is the observation item, so the row is selected first and
      // DeleteObservation then acts on it.
      int index = SelectedObsListView.Items.IndexOf(btn.DataContext);
      SelectedObsListView.SelectedIndex = index;
      HideAllTabs();
      RegisterOmgivningVm.DeleteObservation();
      BtnRedefObsPos.Visibility = Visibility.Hidden;
    }

    private void BtnTime_OnClick(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button))
        return;
      HandleCursor.SetBusyState();
      RegisterOmgivningVm.SelectTime();
    }

    private void BtnTimeClock_OnClick(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button))
        return;
      HandleCursor.SetBusyState();
      RegisterOmgivningVm.SelectTimeClock();
    }

    private void BtnAntalRedskap_OnClick(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button))
        return;
      HandleCursor.SetBusyState();
      RegisterOmgivningVm.SelectAntalRedskap();
    }

    private void BtnKommentar_OnClick(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button))
        return;
      HandleCursor.SetBusyState();
      RegisterOmgivningVm.DisplayAndEditComment();
      SetKommentarStatus();
    }

    /// <summary>
    /// Marks the wheel event handled and raises a new MouseWheelEvent on the parent, so the wheel
    /// moves the surrounding container rather than being used up by this control.
    /// </summary>
    private void Mouse_previewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
    {
      if (e.Handled)
        return;
      e.Handled = true;
      System.Windows.Input.MouseWheelEventArgs eventArg = new System.Windows.Input.MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
      {
        RoutedEvent = UIElement.MouseWheelEvent,
        Source = sender
      };
      (((Control) sender).Parent as UIElement)?.RaiseEvent(eventArg);
    }

    //Observation List  
    private void SelectedObsListView_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      HandleCursor.SetBusyState();
      // The reposition button is hidden only when the selected observation has an AdwStation; with
      // no selection, or a null AdwStation, the expression gives null and the button shows.
      BtnRedefObsPos.Visibility = RegisterOmgivningVm.SelectedObservation?.AdwStation != null ? Visibility.Hidden : Visibility.Visible;
      // Each selection change recomputes button access and reopens the observation info tab for
      // the new observation.
      InitialState();
    }

    //Lägg in och Vittja
    private void HydroMetroButton_OnClick(object sender, RoutedEventArgs e)
    {
      // Clicks that start on the check box inside the button are ignored here;
      // ToggleButton_OnChecked handles them instead.
      if (!(sender is Button button) || e.OriginalSource is CheckBox)
        return;
      HandleCursor.SetBusyState();
      KregOmgivningsDataParameter tag = button.Tag as KregOmgivningsDataParameter;
      // A parameter of type SiktdjupParameter that holds the Bottensikt value cannot be edited; a
      // null tag still reaches EditParam.
      if (tag != null && tag.Varde == Bottensikt && tag.AdwOmgivningsdatatyp.OmgdtypId == SiktdjupParameter)
        return;
      RegisterOmgivningVm.EditParam(tag);
    }

    private void Btn_SelectAvaliableObs_OnClick(object sender, RoutedEventArgs e)
    {
      // The Tag must be a Tuple of observation and bool; any other Tag leaves the click unhandled.
      if (!(sender is Button btn) || !(btn.Tag is Tuple<KregObservation, bool> tag))
        return;
      HandleCursor.SetBusyState();
      RegisterOmgivningVm.SelectObsForResa(tag);
    }

    private void BtnAddStorning_OnClick(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button))
        return;
      HandleCursor.SetBusyState();
      RegisterOmgivningVm.AddStorning();
    }

    //Skada Störning
    private void BtnAddRedSkada_OnClick(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button))
        return;
      HandleCursor.SetBusyState();
      RegisterOmgivningVm.AddRedskada();
    }

    private void BtnDeleteRedSkada_OnClick(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button btn))
        return;
      HandleCursor.SetBusyState();
      RegisterOmgivningVm.DeleteRedskapSkada(btn.Tag as KregOmgivningsRedskapSkada);
    }

    private void BtnDeleteStorning_OnClick(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button btn))
        return;
      HandleCursor.SetBusyState();
      RegisterOmgivningVm.DeleteStorning(btn.Tag as KregOmgivningsStorning);
    }

    private void BtnUpdateGps_OnClick(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button))
        return;
      HandleCursor.SetBusyState();
      // Manual update passes false, whereas the background worker passes true.
      RegisterOmgivningVm.GetCurrentPosition(false);
    }

    private void ToggleButton_OnChecked(object sender, RoutedEventArgs e)
    {
      if (!(sender is CheckBox btn))
        return;
      HandleCursor.SetBusyState();
      KregOmgivningsDataParameter tag = btn.Tag as KregOmgivningsDataParameter;
      bool? isChecked = btn.IsChecked;
      // Ticked saves Bottensikt; unticked or indeterminate (IsChecked null) clears the value by
      // saving null.
      if (isChecked.HasValue)
      {
        if (isChecked.GetValueOrDefault())
        {
          RegisterOmgivningVm.SaveParameterValue(tag, Bottensikt);
          return;
        }
      }
      RegisterOmgivningVm.SaveParameterValue(tag, null);
    }

    #endregion GuiEventHandling
    #region Helpers

    private void BtnRedefObsPos_OnClick(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button))
        return;
      HandleCursor.SetBusyState();
      RegisterOmgivningVm.RedefineObsPos();
    }

    private void BtnOrgPos_OnClick(object sender, RoutedEventArgs e)
    {
      if (!(sender is Button))
        return;
      HandleCursor.SetBusyState();
      RegisterOmgivningVm.SelectPreDefPos();
    }

    private void SetKommentarStatus()
    {
      TxtKommentarStatus.Text = RegisterOmgivningVm.CheckIfOmgivningsdataCommentExists() ? KommentarFinns : string.Empty;
    }

    private void SetTidTypState()
    {
      // Any format other than these three leaves both time buttons as they are.
      switch (RegisterOmgivningVm.TidTypFormat)
      {
        case TidTypFormat.Klockslag:
          BtnTime.Visibility = Visibility.Visible;
          BtnTimeClock.Visibility = Visibility.Hidden;
          break;
        case TidTypFormat.TimIntervall:
          BtnTime.Visibility = Visibility.Hidden;
          BtnTimeClock.Visibility = Visibility.Visible;
          break;
        case TidTypFormat.KombinationAvBadaTypema:
          BtnTime.Visibility = Visibility.Hidden;
          BtnTimeClock.Visibility = Visibility.Hidden;
          break;
      }
    }

    private void HideAllTabs()
    {
      GridOmgParam.Visibility = Visibility.Hidden;
      GridObsInfo.Visibility = Visibility.Hidden;
      GridSkadaStorning.Visibility = Visibility.Hidden;
      GridSubstratVegetation.Visibility = Visibility.Hidden;
      StateLaggning = false;
      StateVittjning = false;
      StateObsInfo = false;
      StateSkadaStorning = false;
      StateSubstratVegitation = false;
    }

    private void InitialState()
    {
      SetAccess();
      HideAllTabs();
      // Calls the observation info handler directly; it reads neither sender nor e, so passing
      // null is harmless, and it returns early when nothing is selected.
      BtnObsInfo_OnClick(this, null);
    }

    private void SetAccess()
    {
      BtnAddRedSkada.IsEnabled = RegisterOmgivningVm.GetStatusForButtonAddRedskapsskada();
      BtnAddStorning.IsEnabled = RegisterOmgivningVm.GetStatusForButtonAddStorning();
      BtnAddSubstrat.IsEnabled = RegisterOmgivningVm.GetStatusForButtonAddSubstrat();
      BtnAddVegetation.IsEnabled = RegisterOmgivningVm.GetStatusForButtonAddVegetation();
      BtnAntalRedskap.IsEnabled = RegisterOmgivningVm.GetStatusForButtonAntalRedskap();
      // The two time buttons share one status, while SetTidTypState separately decides which of
      // them is visible.
      BtnTimeClock.IsEnabled = RegisterOmgivningVm.GetStatusForButtonFisketid();
      BtnTime.IsEnabled = RegisterOmgivningVm.GetStatusForButtonFisketid();
      // A tab button is enabled when at least one of its two add buttons is, and CloseRoutine uses
      // these same IsEnabled values to decide which validations to run.
      BtnSubstratVegitation.IsEnabled = BtnAddSubstrat.IsEnabled || BtnAddVegetation.IsEnabled;
      BtnSkadaStorning.IsEnabled = BtnAddRedSkada.IsEnabled || BtnAddStorning.IsEnabled;
    }

    private void InitGpsAutoUpdate()
    {
      if (App.KregSettings.GpsAutoUpdateEnabled == GpsAutoUpdateNotEnabled)
        return;
      double intervall = Convert.ToDouble(App.KregSettings.GpsUpdateInterval);
      Gpstimer = new Timer
      { Interval = (int) TimeSpan.FromSeconds(intervall).TotalMilliseconds };
      Gpstimer.Elapsed += new ElapsedEventHandler(OnGpsTimedEvent);
      // A System.Timers.Timer raises Elapsed on a thread-pool thread, repeatedly while it stays
      // enabled.
      Gpstimer.Enabled = true;

      GpsBackGroundWorker = new BackgroundWorker();
      GpsBackGroundWorker.DoWork += GetGpsPosition;
      // The first position is fetched at once rather than after the first interval.
      GpsBackGroundWorker.RunWorkerAsync();
      GpsBackGroundWorker.RunWorkerCompleted += GpsWorkerCompleted;
    }

    /// <summary>
    /// Static, so it reaches the worker only through the static field; it skips a tick while a
    /// fetch is still running, so no more than one fetch runs at a time.
    /// </summary>
    private static void OnGpsTimedEvent(Object source, ElapsedEventArgs e)
    {
      if (GpsBackGroundWorker.IsBusy)
        return;
      try
      {
        // RunWorkerAsync throws if the worker became busy after the IsBusy check; that exception
        // is caught and logged so the timer thread keeps running.
        GpsBackGroundWorker.RunWorkerAsync();
      }
      catch (Exception exception)
      {
        // The class and method names are read by reflection for the log entry.
        string currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
        string currentMethod = MethodBase.GetCurrentMethod()?.Name;
        LogError(ErrorInGpsBackgroundWorker, exception, currentClass, currentMethod);
      }
    }

    private void GpsWorkerCompleted(object o, RunWorkerCompletedEventArgs e)
    {
      // Once CloseRoutine has set GpsStopped, or while another run is active, the timer is not
      // restarted.
      if (GpsStopped || GpsBackGroundWorker.IsBusy)
        return;
      Gpstimer.Start();
    }

    private void GetGpsPosition(object o, DoWorkEventArgs e)
    {
      // Runs on the worker thread, not on the UI thread.
      RegisterOmgivningVm.GetCurrentPosition(true);
    }

    /// <summary>
    /// Wraps the message in a single LogPost and hands it, with the caller names and the exception,
    /// to the LoggerService taken from the application container.
    /// </summary>
    private static void LogError(string message, Exception ex, string currentClass, string currentMethod)
    {
      Logger.LogPost logMsg = new Logger.LogPost
      {
        Message = message
      };
      App.Contanier.GetInstance<LoggerService>().LogError(new List<Logger.LogPost> { logMsg }, currentClass, currentMethod, ex);
    }

    #endregion Helpers
  }
}
