/*
 * Lets the user pick a person who has the given role, in a modal ChoiceOverlay with defaultPerson
 * preselected. The person returned by the service's Get(-1) is put first in the list.
 */
using System.Linq;
using System.Collections.Generic;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Services.Interfaces;
using KREG.View.Overlays;
using KREG.Common.Enums;

namespace KREG.ViewModels.AdwParameterButtons
{
    public class AdwpersonParameter
    {
        public static AdwPerson SelectUserByRole(AdwPerson defaultPerson, SessionRole role ,string choiceOverlayName)
        {
            // The role is passed to the service as its display name, not as the enum value.
            var users_ = App.Contanier.GetInstance<IAdwPersonService>().GetAllUsersByRole(role.GetDisplayName()).ToList();
            var users = users_.OrderBy(u => u.FullstandigtNamn).ToList();
            // The insert runs after sorting, so the person from Get(-1) stays at the top of the
            // list instead of being sorted by name.
            AddEmptyUser(users);
            // The second column shows PersAnvid, or PersId as text when PersAnvid is null.
            var userComboBoxItems = users.Select(user => new System.Tuple<string, string, object>(user.FullstandigtNamn, user.PersAnvid ?? user.PersId.ToString(), user)).ToList();
            var defaultComboboxItem = defaultPerson != null ? new System.Tuple<string, string, object>(defaultPerson.FullstandigtNamn, defaultPerson.PersAnvid?? defaultPerson.PersId.ToString(), defaultPerson) : null;

            var overlayData = new ChoiceOverlayData(choiceOverlayName, userComboBoxItems, defaultComboboxItem, false);

            var inst = new ChoiceOverlay(overlayData, ColorCoding.Standard) { ShowInTaskbar = false };

            inst.ShowDialog();

            // A cancel returns null, not defaultPerson, so callers must handle null.
            return inst.GetResult() == null? null: inst.GetResult().Item3 as AdwPerson;
        }
        private static void AddEmptyUser(IList<AdwPerson> additionalUsers)
        {
            var emprtyUser = App.Contanier.GetInstance<IAdwPersonService>().Get(-1);
            additionalUsers.Insert(0, emprtyUser);
        }
    }
}
