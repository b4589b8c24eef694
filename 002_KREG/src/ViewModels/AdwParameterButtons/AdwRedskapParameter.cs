/*
 * Builds the AdwRedskap list to choose from according to the current AdwRedskapsgrundtyp and shows
 * it in a modal yellow ChoiceOverlay. Returns the picked gear, or the current gear when GetResult
 * returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.Services.Interfaces;
using KREG.View.Overlays;

namespace KREG.ViewModels.AdwParameterButtons
{
	public class AdwRedskapParameter
	{
		/// <summary>
		/// Id -1 serves two roles: as a base type id it means the list is not filtered, and as a
		/// gear id it names the entry put first in filtered lists.
		/// </summary>
		private const int Default = -1;

		public static AdwRedskap SelectRedskap(AdwRedskap currentRedskap, AdwRedskapsgrundtyp currentRedskapsgrundtyp)
		{
			var redskapsService = App.Contanier.GetInstance<IAdwRedskapService>();
			
			List<AdwRedskap> redskapsLista;
			// With base type id -1, all gear is listed, sorted by Redskap. Otherwise the gear with
			// id -1 comes first, then that base type's gear sorted; base type 4 gives Get(-1)
			// followed by the type-4 gear in name order.
			if(currentRedskapsgrundtyp.RedgrtypId == Default)
			{
				redskapsLista = redskapsService.GetAll().OrderBy(r=>r.Redskap).ToList();
			}
			else
			{
				redskapsLista = new List<AdwRedskap>{redskapsService.Get(Default)};
				redskapsLista.AddRange(redskapsService.GetRedskapFromGrundtyp(currentRedskapsgrundtyp.RedgrtypId).OrderBy(r => r.Redskap));
			}

			var choices = new List<Tuple<String, String, Object>>(
				redskapsLista.Select(r => 
				new Tuple<string, string, object>(r.Redskap, r.RedKod, r)));
			// Choices show Redskap with RedKod as the second item. currentRedskap is dereferenced,
			// so it must not be null.
			var currentChoice = new Tuple<String, String, Object>(currentRedskap.Redskap, currentRedskap.RedKod, currentRedskap);
			var chooseOverlay = new ChoiceOverlay(new ChoiceOverlayData(
				header: ChoiceOverlayNames.AdwRedskapTyp.GetDisplayName(),
				choices: choices,
				currentChoice: currentChoice,
				objectIsLongText: false), ColorCoding.Yellow)
			{
				ShowInTaskbar = false
			};
			chooseOverlay.ShowDialog();
			// Keeps the current value if GetResult returns null.
			return chooseOverlay.GetResult()?.Item3 as AdwRedskap ?? currentRedskap;
		}
	}
}
