/*
 * Stores one reading, assessment or reference value given on the command line through
 * DataBaseDLL's CableForce or Strain. Main checks the argument count, and then the verb picks the
 * connection, the single insert and how its arguments are parsed. Every verb but strain shares one
 * CableForce and the CloseConn at the end.
 */
using System;
using System.Globalization;
using DataBaseDLL;

namespace StoreReadings
{
    /// <summary>
    /// A caller of DataBaseDLL: each verb opens the connection, makes its one call and closes it.
    /// </summary>
    class Program
    {
        private const string Usage = @"usage: StoreReadings VERB VALUES
  cable SENSOR COMPONENT VALUE        store a cable force reading
  cable-copy SENSOR COMPONENT VALUE   store a cable force reading in the backup database
  strain SENSOR COMPONENT VALUE       store a strain reading
  assess CABLE_ID DATA MARK STATUS    store a cable assessment
  boom DATA STATUS MARK               store the hanger assessment
  reference COMPONENT TIME VALUE      store a reference value, TIME as yyyy-MM-dd HH:mm:ss";

        static int Main(string[] args)
        {
            string verb = args.Length > 0 ? args[0] : "";
            // Counting the verb, assess needs 5 arguments and every other verb needs 4, so an
            // empty command line fails here with a count of 0.
            if (args.Length != (verb == "assess" ? 5 : 4))
            {
                Console.Error.WriteLine(Usage);
                return 1;
            }

            CableForce cableForce = new CableForce();
            switch (verb)
            {
                case "cable":
                    cableForce.CreatConn();
                    // double.Parse follows the current culture, so whether a decimal point or
                    // comma is accepted depends on the machine, and a malformed number throws out
                    // of Main.
                    cableForce.InsertCableForce(int.Parse(args[1]), int.Parse(args[2]), double.Parse(args[3]));
                    break;
                case "cable-copy":
                    cableForce.CreatCopyConn();
                    cableForce.InsertCableForce(int.Parse(args[1]), int.Parse(args[2]), double.Parse(args[3]));
                    break;
                case "strain":
                    Strain strain = new Strain();
                    strain.CreatConn();
                    strain.InsertStrainData(int.Parse(args[1]), int.Parse(args[2]), double.Parse(args[3]));
                    // Strain closes its own connection and returns, so it skips the CloseConn
                    // below, which belongs to cableForce.
                    strain.CloseConn();
                    return 0;
                case "assess":
                    cableForce.CreatConn();
                    cableForce.writeEvaluateData(int.Parse(args[1]), double.Parse(args[2]), double.Parse(args[3]), args[4]);
                    break;
                case "boom":
                    cableForce.CreatConn();
                    // The order differs from assess: DATA, then STATUS, then MARK.
                    cableForce.writeBoomEvaluationData(double.Parse(args[1]), args[2], double.Parse(args[3]));
                    break;
                case "reference":
                    cableForce.CreatConn();
                    // TIME must match the pattern exactly, as in 2026-12-13 08:30:00, or
                    // ParseExact throws.
                    cableForce.InsertReferenceValues(int.Parse(args[1]), DateTime.ParseExact(args[2], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), double.Parse(args[3]));
                    break;
                default:
                    Console.Error.WriteLine(Usage);
                    return 1;
            }
            // Reached only by cable, cable-copy, assess, boom and reference, each of which opened
            // cableForce above.
            cableForce.CloseConn();
            return 0;
        }
    }
}
