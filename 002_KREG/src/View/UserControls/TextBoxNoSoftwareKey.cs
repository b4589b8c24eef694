namespace KREG.View.UserControls
{
  using System.Windows.Automation.Peers;
  using System.Windows.Controls;

  // Klassen åsidosätter UserControls TextBox som har inbyggd touch funktionalitet för öppning av mjukvarutangentbord.
  public class TextBoxNoSoftwareKey : TextBox
  {
    /// <summary>
    /// A plain element peer offers no text pattern, so touching it won't open the touch keyboard.
    /// </summary>
    protected override AutomationPeer OnCreateAutomationPeer()
    {
      return new FrameworkElementAutomationPeer(this);
    }
  }
}
