/*
 * Loads the trip with id resaId and takes its AdwRedskap. It then offers that gear's
 * AdwRedskapsdetalj entries in a modal yellow ChoiceOverlay and returns the chosen one, so the
 * list depends on the trip's gear rather than on the current detail.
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
	public static class AdwRedskapDetaljParameter
	{
		public static AdwRedskapsdetalj SelectRedskapDetalj(AdwRedskapsdetalj currentRedskapDetalj, int resaId)
		{
			var adwRedskap = App.Contanier.GetInstance<IKregResaService>().Get(resaId).AdwRedskap;
			var redskapDetaljer = App.Contanier.GetInstance<IAdwRedskapDetaljService>().GetAllForRedskap(adwRedskap.RedId);
			// Each choice's first item is the mesh size in mm turned to text, with ReddetNamn as
			// the second item; a size of 35 becomes the string "35".
			var choices = new List<Tuple<String, String, Object>>(redskapDetaljer.Select(redskapsDetalj => new Tuple<String, String, Object>(redskapsDetalj.ReddetMsakstorlekMm.ToString(), redskapsDetalj.ReddetNamn, redskapsDetalj)));
			// A null current detail gives a null current choice instead of throwing.
			var currentChoice = currentRedskapDetalj == null ? null : new Tuple<String, String, Object>(currentRedskapDetalj.ReddetMsakstorlekMm.ToString(), currentRedskapDetalj.ReddetNamn, currentRedskapDetalj);
			var chooseOverlay = new ChoiceOverlay(new ChoiceOverlayData(
				header: ChoiceOverlayNames.AdwRedskapDetalj.GetDisplayName(),
				choices: choices,
				currentChoice: currentChoice,
				objectIsLongText: false), ColorCoding.Yellow)
			{
				ShowInTaskbar = false
			};
			chooseOverlay.ShowDialog();
			// The null-conditional on Item3 means a null result returns null, not the previous
			// detail.
			return chooseOverlay.GetResult()?.Item3 as AdwRedskapsdetalj;
		}
	}
}
