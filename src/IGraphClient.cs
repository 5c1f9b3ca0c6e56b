namespace Agilent.Analytical.UIShared
{
    /// <summary>
    /// An owner of curves on the RampGraph, implemented by the host. When the graph asks it to
    /// regraph, the client calls SetOvenRamp or SetOtherRamp on the graph.
    /// </summary>
    public interface IGraphClient
    {
        string DisplayName { get; }

        /// <summary>
        /// A sticky client keeps its curves when another client is registered.
        /// </summary>
        bool IsSticky { get; set; }

        void RegraphRequest();
    }
}
