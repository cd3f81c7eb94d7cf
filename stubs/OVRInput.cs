// Stand-in for the Oculus controllers' OVRInput: Get returns the value that the start or a test
// has set for the axis.
public static class OVRInput
{
    public enum Axis1D { PrimaryIndexTrigger, SecondaryIndexTrigger }

    static readonly float[] axes = new float[2];

    public static void Set(Axis1D axis, float value) { axes[(int)axis] = value; }
    public static float Get(Axis1D axis) { return axes[(int)axis]; }
}
