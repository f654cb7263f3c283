/*
 * A table identification portlet view holds the ITable it shows.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.TablesView;

namespace FendeVel.Unity.DatabaseConnection.Views.TablesView
{
    public interface ITableIdentificationPortletView
    {
        ITable Model { get; set; }
    }
}
