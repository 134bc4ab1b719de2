/// <summary>
/// A list item adapter that pairs one view component with a single workshop item model.
/// </summary>
public class WorkShopNode : BaseItemAdapter
{
	public WorkShopNodeCom m_panel;

	private WorkShopItemModel _model;
}
