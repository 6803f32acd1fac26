/*
 * IGameManager whose player is built by PlayerLogic once in the constructor and then returned on
 * every Player read.
 */
using GeneralScripts.Common;
using GeneralScripts.Model;
using GeneralScripts.Logic;

namespace GeneralScripts.Utils
{
    public class FakeGameControl : IGameManager
    {
        private PlayerState fakePlayer;
        public FakeGameControl()
        {
            fakePlayer = new PlayerLogic().CreateNewPlayer();
        }

        public PlayerState Player
        {
            get => fakePlayer;
        }
    }
}
