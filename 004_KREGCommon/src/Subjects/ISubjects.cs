/*
 * Subject side of the observer pattern: registers observers and broadcasts new weights.
 */
namespace KREG.Common.Subjects;

public interface ISubjects
{
    void Register(IObserver observer);

    void Unregister(IObserver observer);

    void NotifyNewWeight();
}
