namespace game
{
    /// <summary>
    /// A worker that can be hidden; a hidden hero takes no orders.
    /// </summary>
    public class CHero : CWorker
    {
        private bool visible = true;

        public override bool TakesOrders { get { return visible; } }

        public void SetVisible(bool visible)
        {
            this.visible = visible;
        }
    }
}
