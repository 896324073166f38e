/*
 * Read-only ranking entry holding a name, score and rank as strings, set once in the constructor.
 * DataManager.Sort parses the score as an integer.
 */
using UnityEngine;

public class TestData 
{
    string name;
    string currentScore;
    string rank;
    public string Name
    {
        get
        {
            return name;
        }
    }
    public string CurrentScore
    {
        get
        {
            return currentScore;
        }
    }
    public string Rank
    {
        get
        {
            return rank;
        }
    }
    public TestData( string name,string currentScore, string rank)
    {
        this.name = name;
        this.currentScore=currentScore;
        this.rank = rank;
    }
}
