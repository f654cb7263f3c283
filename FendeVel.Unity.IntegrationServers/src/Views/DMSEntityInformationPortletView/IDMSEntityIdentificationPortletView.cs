/*
 * Internal view contract for the DMS entity identification portlet, exposing only an untyped
 * Model.
 */
namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityInformationPortletView
{
    interface IDMSEntityIdentificationPortletView
    {
        #region Properties

        object Model { get; set; }

        #endregion Properties
    }
}
