/*
 * Declares two int-backed enumerations, one naming barcode kinds and one naming shape kinds, whose
 * numbers come purely from declaration order.
 */
namespace Stimulsoft.Report
{
	/// <summary>
	/// Values are implicit: AustraliaPost4State is 0 and each member adds one, so Code11 is 1 and
	/// Standard2of5 is 38. Inserting or reordering members shifts every later number.
	/// </summary>
	public enum StiBarCodeId : int
	{
		AustraliaPost4State,
		Code11,
		Code128a,
		Code128b,
		Code128c,
		Code128Auto,
		Code39,
		Code39Ext,
		Code93,
		Code93Ext,
		Codabar,
		DataMatrix,
		EAN128a,
		EAN128b,
		EAN128c,
		EAN128Auto,
		EAN13,
		EAN8,
		FIM,
		Isbn10,
		Isbn13,
		ITF14,
		Jan13,
		Jan8,
		Msi,
		Pdf417,
		Pharmacode,
		Plessey,
		Postnet,
		QRCode,
		RoyalTPGPostKIX4State,
		RoyalMail4State,
		SSCC18,
		UpcA,
		UpcE,
		UpcSup2,
		UpcSup5,
		Interleaved2of5,
		Standard2of5,
	}

	/// <summary>
	/// Numbered the same way, from StiShapeTypeService at 0 to StiArrowShapeType at 32.
	/// </summary>
	public enum StiShapeId : int
	{
		StiShapeTypeService,
		StiSnipDiagonalSideCornerRectangleShapeType,
		StiSnipSameSideCornerRectangleShapeType,
		StiTrapezoidShapeType,
		StiRegularPentagonShapeType,
		StiPlusShapeType,
		StiParallelogramShapeType,
		StiMultiplyShapeType,
		StiMinusShapeType,
		StiFrameShapeType,
		StiFlowchartSortShapeType,
		StiFlowchartPreparationShapeType,
		StiFlowchartOffPageConnectorShapeType,
		StiFlowchartManualInputShapeType,
		StiFlowchartDecisionShapeType,
		StiFlowchartCollateShapeType,
		StiFlowchartCardShapeType,
		StiEqualShapeType,
		StiDivisionShapeType,
		StiChevronShapeType,
		StiBentArrowShapeType,
		StiComplexArrowShapeType,
		StiVerticalLineShapeType,
		StiTriangleShapeType,
		StiTopAndBottomLineShapeType,
		StiRoundedRectangleShapeType,
		StiRectangleShapeType,
		StiOvalShapeType,
		StiLeftAndRightLineShapeType,
		StiHorizontalLineShapeType,
		StiDiagonalUpLineShapeType,
		StiDiagonalDownLineShapeType,
		StiArrowShapeType,
	}
}
