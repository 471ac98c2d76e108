/*
 * Holds the SQL that builds the time-tracking tables. Owner is keyed on its Owner column, and the
 * Project, Activity, ActivityInProject and Task tables reference Owner and get composite primary
 * keys from separate index statements.
 */
namespace Peldara.Timetracker {
  /// <summary>
  /// Summary description for CCreateTables.
  /// </summary>
  public class CCreateTables {
    public CCreateTables() {
    }

   /// <summary>
   /// Run these in array order: Owner must exist before the tables that reference it, and each WITH
   /// PRIMARY index must follow its own CREATE TABLE. Task's key spans Start, Stop and Title, so
   /// two identical tasks cannot both be stored.
   /// </summary>
   public static string[] sp={
     "CREATE TABLE Owner (Owner TEXT(50) CONSTRAINT PK_Owner PRIMARY KEY, Email TEXT(50),Name TEXT(50),Creation DATE)",

     "CREATE TABLE Project (Owner TEXT(50) NOT NULL REFERENCES Owner (Owner), Title TEXT(50) NOT NULL, Descript TEXT(255), Creation DATE)",
     "CREATE INDEX idxProject ON Project([Owner],[Title]) WITH PRIMARY",

     "CREATE TABLE Activity (Owner TEXT(50) NOT NULL REFERENCES Owner (Owner), Title TEXT(50) NOT NULL, Descript TEXT(255), Creation DATE)",
     "CREATE INDEX idxActivity ON Activity([Owner],[Title]) WITH PRIMARY",

     "CREATE TABLE ActivityInProject ( Owner TEXT(50) NOT NULL REFERENCES Owner (Owner), Project TEXT(50) NOT NULL, Activity TEXT(50) NOT NULL, Creation DATE)",
     "CREATE INDEX idxActInProj ON ActivityInProject([Owner],[Project],[Activity]) WITH PRIMARY",

     "CREATE TABLE Task ( Owner TEXT(50) NOT NULL REFERENCES Owner (Owner), Project TEXT(50) NOT NULL, Activity TEXT(50) NOT NULL, Start Date NOT NULL, Stop Date NOT NULL, Title Text(100) NOT NULL, Descript Text(255), Auto Text(1) NOT NULL, Creation DATE)",
     "CREATE INDEX idxTask ON Task ([Owner],[Project],[Activity],[Start],[Stop],[Title]) WITH PRIMARY"
   };
  }
}
