/*
 * Changes the sprite on the target object to the icon named by StringArg1 through AtlasHolder, and
 * Undo brings back the former icon.
 */
using SollaRix.Client.Extensions.AtlasTools;
using UnityEngine;

namespace SollaRix.Client.Tutorial
{
    public sealed class CommandSetImageByName : BaseCommand, ITutorialCommand
    {
        private UISprite _sprite;
        private string _prevSprite;
        public CommandSetImageByName(ICommandRecord cmd, ITutorialCommandLinks links)
            : base(cmd)
        {}

        void ITutorialCommand.Execute()
        {
            _sprite = _args.Target.GetComponent<UISprite>();
            if (_sprite == null)
            {
                Debug.LogError("cant find sprite");
                _isDone = true;
                return;
            }
            // The old icon is saved as the atlas name, a dot, then the sprite name, such as
            // "Icons.gold", and Undo passes that text to ShowIcon just as Execute passes
            // StringArg1.
            _prevSprite = _sprite.atlas.name + "." + _sprite.spriteName;
            AtlasHolder.ShowIcon(_sprite,_args.StringArg1, false);
            _isDone = true;
        }


        void ITutorialCommand.Undo()
        {
            // Undo does nothing if Execute found no sprite.
            if (_sprite != null)
            {
                AtlasHolder.ShowIcon(_sprite,_prevSprite, false);    
            }
        }
    }
}
