using KREG.DPI;
using StructureMap;

//For more information on the StructureMap container, takea look at https://github.com/structuremap/structuremap/wiki/Using-the-Container

namespace KREG.DPI
{
    public static class IoC
    {
        /// <summary>
        /// Each call builds a new container configured only from DefaultRegistry.
        /// </summary>
        public static IContainer Initialize()
        {
            return new Container(c => c.AddRegistry<DefaultRegistry>());
        }
    }
}
