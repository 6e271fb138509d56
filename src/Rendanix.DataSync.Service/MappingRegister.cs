/*
 * Registers Mapster rules for three source and destination pairs: final statements to cost apply
 * orders, cost details to order details, and patient info to patient requests, mapping members
 * whose names differ.
 */
using Rendanix.DataSync.DataEntity;
using Rendanix.Model;
using Rendanix.Reimbursement.Request;
using Rendanix.UserCenter.Request;
using Furion;
using Mapster;
using System.Data.SqlTypes;

namespace Rendanix.DataSync.Service
{
	public class MappingRegister : IRegister
	{
		/// <summary>
		/// 
		/// <inheritdoc/>
		/// </summary>
		/// <param name="config"></param>
		public void Register(TypeAdapterConfig config)
		{
			// User is built by hand: BirthDate comes from IdCardToBirthday when ValidateIdCard
			// accepts IdCardNum, else from Patient.BirthDate, else SqlDateTime.MinValue.Value;
			// CardType falls back to CardType.Other when Patient is null.
			config.ForType<FinalStatementInfo, SetCostApplyOrderRequest>()
				.Map(dest => dest.User, src => new SetApplyUserRequest()
				{
					CardType = src.Patient != null ? src.Patient.CardType : CardType.Other,
					BirthDate = src.IdCardNum.ValidateIdCard() ? src.IdCardNum.IdCardToBirthday() : src.Patient != null ? src.Patient.BirthDate : SqlDateTime.MinValue.Value,
					IdCardNum = src.IdCardNum
				});

			config.ForType<PatientCostsDetail, SetCostApplyOrderDetailRequest>()
				.Map(dest => dest.CostOrderId, src => src.FinalStatementId);

			config.ForType<PatientInfo, SetPatientRequest>()
				.Map(dest => dest.Name, src => src.PatientName);
		}
	}
}
