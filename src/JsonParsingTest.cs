/*
 * Sample nested types for JSON parsing: owners holding pets arrays, wrapped in TestJsonFormat.
 */
using UnityEngine;

public class Owners {
    public string name;
    public Pets[] pets;
    public int age;
    public bool alive;
}

public class Pets {
    public string nickname;
    public int age;
}

public class TestJsonFormat {
    public Owners[] ownersList;
}
