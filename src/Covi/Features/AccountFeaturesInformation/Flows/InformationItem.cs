/*
 * One row of the account-benefits list: its text plus an embedded logo path that is the same for
 * every row.
 */
namespace Covi.Features.AccountFeaturesInformation.Flows
{
    public class InformationItem
    {
        public InformationItem(string information)
        {
            Information = information;
        }

        public string InfoImagePath => "resource://Covi.Features.AccountFeaturesInformation.Resources.Images.hb_logo.svg";

        public string Information { get; }
    }
}
