namespace game
{
    public class CHero : CWorker
    {
        public void SetVisible(bool visible) { throw new System.NotImplementedException(); }
    }
}
