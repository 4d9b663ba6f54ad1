using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    // aqui está tudo que só será afetado na braúna

    public class CharacterBehaviorBrauna : CharacterBehavior
    {

    }
}
