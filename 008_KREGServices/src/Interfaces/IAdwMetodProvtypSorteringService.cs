/*
 * Returns the AdwMetodProvtypSortering entries that set the sort order for one Metodiker value.
 */
using KREG.Common.Enums;
using KREG.Models;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface IAdwMetodProvtypSorteringService
    {
        IEnumerable<AdwMetodProvtypSortering> GetProvtypSortOrderForMetodik(Metodiker metodik);       
    }
}
