/*
 * Declares lookup, creation and removal of KregBifangst records tied to a KregReseObservation and
 * an AdwArtbestamning. Both GetBifangstById and Get take an int id, and Remove works by id rather
 * than by entity.
 */
using System.Collections.Generic;
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregBifangstService
    {
        KregBifangst GetBifangstById(int bifangstId);
        IEnumerable<KregBifangst> GetBifangstForObservation(KregReseObservation reseObservation);
        KregBifangst CreateBifangst(KregReseObservation reseObservation, AdwArtbestamning art);
        KregBifangst GetfBifansgtArtForObservation(KregReseObservation reseObservation, AdwArtbestamning art);
        KregBifangst Get(int id);
        void Remove(int id);
    }
}
