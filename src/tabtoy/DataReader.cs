namespace tabtoy
{
    public class DataReader
    {
        public DataReader()
        {

        }
    }
}
