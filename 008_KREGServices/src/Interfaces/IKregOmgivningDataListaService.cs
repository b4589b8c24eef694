/*
 * Declares management of KregOmgivningsLista parameters for each fiske. An entry is identified by
 * a parameter reference id together with a CollectionOpportunity and an ObservationType.
 */
using System.Collections.Generic;
using KREG.Common.Enums;
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregOmgivningDataListaService
    {
        /// <summary>
        /// Creation takes no fiske id, while delete, lookup and the existence check each take one.
        /// </summary>
        KregOmgivningsLista CreateParameter(int parameterReferensId, CollectionOpportunity collectionOpportunity,
            ObservationType observationType);
        void DeleteParameter(int fiskeId, int parameterReferensId, CollectionOpportunity collectionOpportunity,
            ObservationType observationType);
        IEnumerable<KregOmgivningsLista> GetParameters(int fiskeId, CollectionOpportunity collectionOpportunity,
            ObservationType observationType);
        bool ParameterExists(int fiskeId, int parameterReferensId, CollectionOpportunity collectionOpportunity,
            ObservationType observationType);

        void RemoveAllFromFiske(int fiskeId);
    }
}
