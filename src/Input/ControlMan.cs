/*
 * Holds a single public GamePadMan field and nothing else.
 */
using Input;

namespace Input
{
    public class ControlMan
    {
        public GamePadMan gpadman; 
    }
}
