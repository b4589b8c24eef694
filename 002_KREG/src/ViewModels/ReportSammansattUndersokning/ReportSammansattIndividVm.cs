using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using KREG.BusinessRules.Rules;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Models.DTO;
using KREG.Services.Interfaces;
using KREG.View.UserControls;
using KREG.ViewModels.ReportSammansattUndersokning.Interfaces;
using PropertyChanged;

namespace KREG.ViewModels.ReportSammansattUndersokning
{
    /// <summary>
    /// The individuals of a composite survey's individual sample, shown in a table and in the
    /// weight-length chart. Built by the banner with only the sample, so it takes no unit of work.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class ReportSammansattIndividVm : IReportSammansattIndividVm
    {
        /// <summary>
        /// Tolerance band around the species' weight-length curve, as a fraction.
        /// </summary>
        private const double Tolerans = 0.3;

        private readonly KregIndividProv IndividProv;
        private readonly IKregIndividProvService KregIndividProvService;
        private readonly IKregIndividService KregIndividService;
        private readonly IAdwIndividProvTypService AdwIndividProvTypService;
        private readonly IAdwArtService AdwArtService;

        public ObservableCollection<DtoIndivid> Individer { get; set; }

        public ReportSammansattIndividVm(
            KregIndividProv individProv,
            IKregIndividProvService kregIndividProvService,
            IKregIndividService kregIndividService,
            IAdwIndividProvTypService adwIndividProvTypService,
            IAdwArtService adwArtService)
        {
            IndividProv = individProv;
            KregIndividProvService = kregIndividProvService;
            KregIndividService = kregIndividService;
            AdwIndividProvTypService = adwIndividProvTypService;
            AdwArtService = adwArtService;

            // The table lists all the sample's individuals; the chart takes only the males of a
            // sex-distributed method, as in the register.
            Individer = new ObservableCollection<DtoIndivid>(
                KregIndividProvService
                    .GetAllIndivderForUndersokningAndIndividProv(IndividProv, false)
                    .OrderBy(i => i.Id)
                    .Select(i =>
                    {
                        i.KommentarExists = i.KregKommentarer.Any();
                        i.HasIndivdAvvikelseVikt = i.KregIndividValideringsAvvikelser.Any(a => BusinessRulesRegisterFiske.CheckWehightProvtyper(a.AdwIndProvtyp));
                        return new DtoIndivid { Individ = i };
                    }));
        }

        /// <summary>
        /// Draws the species' curve within its limits, then one point per individual that has both
        /// a length and a weight (length in cm, weight in kg), only males for a sex-distributed
        /// method.
        /// </summary>
        public void LoadIndividProv(WeightLengthChartControl weightLengthChart)
        {
            var art = IndividProv.AdwArtbestamning;
            weightLengthChart.Clear();
            weightLengthChart.InitLimits((double?)art.ArtbestFaktora, (double?)art.ArtbestFaktorb, Tolerans,
                (double?)art.ArtbestMinvikt, (double?)art.ArtbestMaxvikt, AdwArtService.GetMinLength(art), AdwArtService.GetMaxLength(art));

            foreach (var dtoIndivid in KregIndividProvService
                         .GetAllIndivderForUndersokningAndIndividProv(IndividProv, IndividProv.AdwMetodind?.Konsfordelad == true)
                         .Select(i => new DtoIndivid { Individ = i }))
            {
                var langd = dtoIndivid.Individ.KregIndividParametrar
                    .FirstOrDefault(p => p.ParameterTypId == (int)IndividProvTyp.Längd)?.ParameterTypVarde;
                var vikt = KregIndividService.GetViktParameterWithValueForIndivid(dtoIndivid)?.Value;
                if (!langd.HasValue || !vikt.HasValue) continue;
                weightLengthChart.AddSample((double)langd.MmToCm(), (double)vikt.Value.GramToKilo());
            }
        }

        /// <summary>
        /// The sample types of the sample's method, in the method's order. A List, because the
        /// table's property is registered as one.
        /// </summary>
        public IEnumerable<AdwIndProvtyp> GetProvtyperToDisplay()
        {
            return AdwIndividProvTypService
                .GetAllIndividProvtyperForMetodikInSortedOrder((Metodiker)IndividProv.MetodikId.GetValueOrDefault())
                .ToList();
        }
    }
}
