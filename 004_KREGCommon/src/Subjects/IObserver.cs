/*
 * Observer callback that receives a ScaleData reading when the weight changes.
 */
using Scales.Dto;

namespace KREG.Common.Subjects;

public interface IObserver
{
    void WeightChanged(ScaleData newWeight);
}
