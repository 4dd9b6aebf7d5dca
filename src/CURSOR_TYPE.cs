/*
 * Lists three cursor kinds, with the values 0, 1 and 2.
 */
namespace game
{
    public enum CURSOR_TYPE
    {
        HIT_CURSOR,
        CLICK_CURSOR,
        GAME_CURSOR
    }
}
