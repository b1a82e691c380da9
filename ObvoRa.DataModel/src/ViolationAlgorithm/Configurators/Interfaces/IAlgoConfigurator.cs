/*
 * Sets up a violation algorithm; covariant in the algorithm type.
 */
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;

namespace ObvoRa.DataModel.ViolationAlgorithm.Configurators.Interfaces
{
    public interface IAlgoConfigurator<out T> where T : IDriverViolationAlgo
    {
        T SetUpAlgorithm();
    }
}
