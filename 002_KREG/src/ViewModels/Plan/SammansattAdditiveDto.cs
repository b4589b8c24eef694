/*
 * Bundles a KregSammansattUndersokning with its KregFiske and an Additive flag; PropertyChanged is
 * declared but not raised here.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using KREG.Models;

namespace KREG.ViewModels.Plan;

public class SammansattAdditiveDto : INotifyPropertyChanged
{
    public KregSammansattUndersokning SammansattUndersokning { get; set; }
    public bool Additive { get; set; }
    public KregFiske Fiske { get; set; }

    public event PropertyChangedEventHandler PropertyChanged;
}
