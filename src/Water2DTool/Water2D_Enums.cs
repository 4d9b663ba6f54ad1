/*
 * Option sets for 2D water: surface animation and wave kinds, buoyancy handling, clipping, flow
 * direction, particle placement, control point position, and dynamic versus decorative water.
 */
using UnityEngine;

namespace Water2DTool
{
    public enum Water2D_AnimationMethod { None, Follow, Snap }

    public enum Water2D_BuoyantForceMode { None, PhysicsBased, Linear }

    public enum Water2D_ClippingMethod { Simple, Complex }

    public enum Water2D_ControlPointPosition { LeftEdge, RightEdge, CorgiTriggerPoint }

    public enum Water2D_FlowDirection { Up, Down, Left, Right }

    public enum Water2D_ParticleSystem { PerObject, PerVertex }

    public enum Water2D_SineWaves { SingleSineWave, MultipleSineWaves }

    public enum Water2D_SurfaceWaves { None, RandomSplashes, SineWaves, ControlPoint }

    public enum Water2D_Type { Dynamic, Decorative }
}
