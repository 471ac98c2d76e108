using System.IO;

namespace Peldara.ReportLoader
{
    /// <summary>
    /// Это класс-"обертка" для работы с внешними печатными формами.
    /// Внутри класса есть метод проверки наличия внешней печатной формы, а также метод вызова внешней печатной формы. 
    /// </summary>
    public class CReportLoader
    {
        /// <summary>
        /// Запрещаем конструктор по умолчанию
        /// </summary>
        /// 
        private CReportLoader() { }

        /// <summary>
        /// Метод проверки наличия внешней печатной формы на носителе
        /// </summary>
        /// <param name="pathToReport">Путь к каталогу с внешней печатной формой </param>
        /// <param name="aReportName">Имя внешней печатной формы </param>
        /// <returns>
        /// Возвращается полный путь к печатной форме, если печатная форма найдена на носителе. Если нет, то 
        /// возвращается null
        /// </returns>
        public static string ValidateReport(string pathToReport, string aReportName)
        {
            string lResult = "";
            
            try
            {
                // The separator is always appended, so a folder ending in a backslash yields a
                // doubled one, and a null or empty folder yields a path starting with a backslash.
                lResult = pathToReport + "\\" + aReportName;

                // File.Exists returns false rather than throwing for a missing file, a directory,
                // a null or malformed path, or a path the caller cannot access, so all of these
                // give null.
                if (System.IO.File.Exists(lResult) == false) lResult = null;
            }
            catch
            {
                // Any exception also gives null, so callers see one "not found" result.
                lResult = null;
            }

            return lResult;
        }

        /// <summary>
        /// Метод вызова внешней печатной формы. В текущей версии ничего не делает.
        /// </summary>
        public static void ShowReport()
        { }

    }
}
