/*
 * Test class with two constructors that record in s which one ran; the parameterised one stores
 * its string argument in s1, not s, because the field s takes fixed text.
 */
using System.Linq;

namespace XPI_SDK.Step.test
{
    public class TestStatic1
    {
        string s;
        string s1;
        int i;

        public TestStatic1()
        {
            s = "initialized from default ctor";
        }
        public TestStatic1(string s, int i)
        {

            this.s = "initialized from some ctor";
            this.s1 = s;
            this.i = i;

        }

        public string getS()
        {
            return s;

        }
        public string getS1()
        {
            return s1;

        }
        public int geti()
        {
            return i;

        }

    }
}
