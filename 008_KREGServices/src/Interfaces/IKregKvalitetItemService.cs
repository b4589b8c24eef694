/*
 * Declares creating a KregKvalitetItem from an AdwKvalitetsFragor and a KvalitetKonfirmerad value.
 * Items are fetched by form id and item id, from either a fiske form or a sammansatt undersokning
 * form.
 */
using KREG.Common.Enums;
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregKvalitetItemService
    {
        KregKvalitetItem GetForKvalitetFiskeBlankett(int kvalitetBlankettId, int kvalitetItemId);

        KregKvalitetItem CreateKregKvalitetItem(AdwKvalitetsFragor adwKvalitet, KvalitetKonfirmerad kvalitetConfirmed);

        KregKvalitetItem GetForKvalitetSammansattUndersokningBlankett(int kvalitetBlankettId, int kvalitetItemId);
    }
}
