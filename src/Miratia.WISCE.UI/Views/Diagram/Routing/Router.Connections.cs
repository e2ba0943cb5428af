/*
 * The rest of Router: routing the connections gathered at construction.
 */
using System.Collections.Generic;

namespace Miratia.WISCE.UI.Views.Diagram.Routing
{
    public partial class Router
    {
        /// <summary>
        /// Plans the routes, then lays the connections' drawing coordinates along them.
        /// </summary>
        private void RouteConnections(List<ConnectionView> connections)
        {
            Route();
            IterateDrawingCoordinates(connections);
        }
    }
}
