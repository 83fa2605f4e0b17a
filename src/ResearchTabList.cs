/*
 * Serializable named group of research types; the constructor starts the list empty, never null.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.PublicEnum;

[Serializable]
public class ResearchTabList
{
    public string Name;

    public List<ResearchType> researchList;

    public ResearchTabList(string name)
    {
        this.Name = name;
        this.researchList = new List<ResearchType>();
    }
}
