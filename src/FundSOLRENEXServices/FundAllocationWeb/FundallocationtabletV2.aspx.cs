using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

public partial class PaymentGateway_FundAllocation : System.Web.UI.Page 
{

	public PaymentGateway_FundAllocation()
	{
	}
}
