/*
 * Declares a partial page class whose empty constructor only runs the base page's constructor.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

public partial class PaymentGateway_FundAllocation : FT.PaymentGateway.BasePage 
{

	public PaymentGateway_FundAllocation()
	{
	}
}
