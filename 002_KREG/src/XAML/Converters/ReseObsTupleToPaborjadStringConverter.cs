namespace KREG.XAML.Converters
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;

    using KREG.Models;
    using KREG.Services;

    public class ReseObsTupleToPaborjadStringConverter : IValueConverter
    {
        //The Tuple contains the Observation and that resa. The ReseObservation won't have an id for the batch, because it's not started. Therefore
        //we need a roundnumber. Since resa doesn't contain the roundnumber, we send in in the Tuple.
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Item3 is the round number used to find the batch; the bool in Item4 is not read
            // here.
            if (!(value is Tuple<KregObservation, KregResa, int, bool> tuple))
            {
                return null;
            }

                var reseObservation = App.Contanier.GetInstance<KregReseObservationService>().GetFromObsAndResa(tuple.Item1, tuple.Item2);
            // No batch for this round means sampling has not started.
            var batch = App.Contanier.GetInstance<KregBatchService>().GetFromReseObservation(reseObservation.Id, tuple.Item3);
            if (batch == null)
            {
                return "Ej påbörjad";
            }

            if (batch.Avslutad)
            {
                return "Avslutad";
            }

            //its only possible to have one individprov for each batch
            var indiviProv = App.Contanier.GetInstance<KregIndividService>().GetAllIndividerForIndividProv(batch.IndividprovId);
            // A batch with no individuals registered on it still counts as not started.
            if (!indiviProv.Any(i => i.BatchId == batch.Id))
            {
                return "Ej påbörjad";
            }

            return "Påbörjad";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
