/*
 * Keeps two observable lists for one KregFiske: composite examinations not yet linked to it, and
 * linked ones paired with their additive flag. The constructor fills both from the service, each
 * ordered by Prioritet, and then sorts their views. Linking, unlinking and toggling each call the
 * service and commit through the unit of work. They then move or replace single items in the lists
 * rather than reloading them.
 */
using System.Collections.ObjectModel;
using KREG.Common;
using KREG.Common.Settings;
using KREG.Models;
using KREG.Repository.Interfaces;
using KREG.Services.Interfaces;
using KREG.ViewModels.Plan.Interfaces;
using System.Linq;

namespace KREG.ViewModels.Plan
{
    public class PlanSammansattaVm : IPlanSammansattaVm
    {
        private readonly IUnitOfWork UnitOfWork;
        private readonly IKregSammansattUndersokningService SammansattaService;

        public KregFiske Fiske { get; set; }
        public ObservableCollection<KregSammansattUndersokning> Tillgangliga { get; set; }
        public ObservableCollection<SammansattAdditiveDto> Lankade { get; set; }

        public PlanSammansattaVm(KregFiske fiske,
                                 IUnitOfWork unitOfWork,
                                 ISessionHandler sessionHandler,
                                 IKregSettings kregSettings,
                                 IKregSammansattUndersokningService sammansattaService)
        {
            Fiske = fiske;
            UnitOfWork = unitOfWork;
            Tillgangliga = new ObservableCollection<KregSammansattUndersokning>();
            Lankade = new ObservableCollection<SammansattAdditiveDto>();

            SammansattaService = sammansattaService;

            LoadTillgangliga();
            LoadLankade();

            CollectionViewShaper.ShapeView(Tillgangliga)
                                .OrderBy(t => t.Prioritet)
                                .Apply();

            // Sorting Additive descending puts additive links (true) before non-additive ones
            // (false), each group ordered by Prioritet.
            CollectionViewShaper.ShapeView(Lankade)
                                .OrderByDescending(l => l.Additive)
                                .ThenBy(l => l.SammansattUndersokning.Prioritet)
                                .Apply();
        }

        /// <summary>
        /// Each linked examination reads its flag from the join entry whose KregFiske equals Fiske.
        /// First throws if an examination has no such entry.
        /// </summary>
        private void LoadLankade()
        {
            Lankade.Clear();
            foreach(KregSammansattUndersokning s in SammansattaService.GetAllLinkedToFiske(Fiske).OrderBy(s => s.Prioritet))
            {
                Lankade.Add(new SammansattAdditiveDto
                {
                    SammansattUndersokning = s,
                    Additive = s.KregFiskeSamannasattUndersokning.First(fsu => fsu.KregFiske == Fiske).Additiv,
                    Fiske = Fiske
                });
            }
        }

        private void LoadTillgangliga()
        {
            Tillgangliga.Clear();
            foreach (KregSammansattUndersokning s in SammansattaService.GetAllNotLinkedToFiske(Fiske).OrderBy(s => s.Prioritet))
            {
                Tillgangliga.Add(s);
            }
        }

        /// <summary>
        /// The service call and the new DTO both use false, so a fresh link always starts
        /// non-additive. It is committed before the lists change.
        /// </summary>
        public void LinkSammansattToFiske(KregSammansattUndersokning sammansattUndersokning)
        {
            SammansattaService.LinkToFiske(sammansattUndersokning, Fiske, false);
            UnitOfWork.Complete();
            Lankade.Add(new SammansattAdditiveDto
            {
                SammansattUndersokning = sammansattUndersokning,
                Additive = false,
                Fiske = Fiske
            });
            Tillgangliga.Remove(sammansattUndersokning);
        }

        public void RemoveLinkSammansattToFiske(KregSammansattUndersokning sammansattUndersokning)
        {
            SammansattaService.UnlinkFromFiske(sammansattUndersokning, Fiske);
            UnitOfWork.Complete();
            // The match is by Id because Lankade holds wrapper DTOs, not the entity itself. If
            // nothing matches, FirstOrDefault gives null and Remove leaves the list unchanged.
            Lankade.Remove(Lankade.FirstOrDefault(l => l.SammansattUndersokning.Id == sammansattUndersokning.Id));
            Tillgangliga.Add(sammansattUndersokning);
        }

        /// <summary>
        /// The entry is replaced by a new DTO whose flag is the value returned by the service's
        /// toggle. The commit runs after the lists have changed.
        /// </summary>
        public void ToggleAdditivStatus(KregSammansattUndersokning sammansattUndersokning)
        {
            Lankade.Remove(Lankade.FirstOrDefault(l => l.SammansattUndersokning.Id == sammansattUndersokning.Id));
            Lankade.Add(new SammansattAdditiveDto
            {
                SammansattUndersokning = sammansattUndersokning,
                Additive = SammansattaService.ToggleAdditivStatus(sammansattUndersokning, Fiske),
                Fiske = Fiske
            });
            UnitOfWork.Complete();
        }
    }
}
