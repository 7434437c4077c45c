/*
 * Emitter shapes with implicit values, Cone 0 through Cylinder 4.
 */
namespace Briletro
{
    /// <summary>
    /// アンビエント発信体の形状タイプ
    /// </summary>
    public enum AmbientEmitterShapeType
    {
        Cone,
        Sphere,
        Cube,
        Capsule,
        Cylinder,
        
    }
}
