/*
 * Declares creating a validation anomaly from a provtyp, an optional sub type, a rule and a
 * message, and removing all anomalies of an individ.
 */
using KREG.Models;

namespace KREG.Services.Interfaces
{
    public interface IKregIndividValideringsAvvikelseService
    {
        void RemoveAllValideringsAvvikelserForIndivid(KregIndivid kregIndivid);

        KregIndividValideringsAvvikelser CreateValideringsAvvikelse(AdwIndProvtyp adwIndProvtyp, int? parameterSubTyp,
            string rule, string message);
    }
}
