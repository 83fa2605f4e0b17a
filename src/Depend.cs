/*
 * Pairs a controller type with a required level.
 */
using System;

public class Depend
{
    public Type controll;
    public int level;

    public Depend(Type con, int l)
    {
        controll = con;
        level = l;
    }
}
