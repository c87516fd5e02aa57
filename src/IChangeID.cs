//Implemented by whatever RandomSpawnerID hands the room id to
public interface IChangeID
{
    void ChangeID(int newID);
}
