namespace SerialTepl
{
    /// <summary>
    /// Описание делегата, который вставляется в протокол для вставки в имеющийся сниффер.
    /// Обеспечивает распечатку того что проходит в порт
    /// </summary>
    /// <param name="bs">массив байт - Телеграмма</param>
    public delegate void SerialBytes(byte[] bs);
    
    /// <summary>
    /// Интерфейс, который должен обеспечить каждый адаптер для работы с последовательным интерфейсом
    /// или его эмуляцию
    /// </summary>
    public interface IConnectorSerial
    {
        #region Доступ к подключению к устройству

        /// <summary>
        /// Подключится к удаленной системе - заполняет внутренние переменные, необходимые для дальнейшей работы
        /// </summary>
        /// <param name="ConInf">Информация, необходимая для подключения - адрес, порт</param>
        /// <returns>true - OK; false - ошибка</returns>
        bool Connect(object ConInf);
        /// <summary>
        /// Проверка подключения
        /// </summary>
        bool Connected { get; }
        /// <summary>
        /// Закрывает подключение к недоступной системе 
        /// </summary>
        void Close();

        #endregion
        
        #region Задержки при работе с интерфейсом
        /// <summary>
        /// Время ожидания перед передачей в мсек (передача остановлена)
        /// </summary>
        int BefoTime { get; set; }
        /// <summary>
        /// Время ожидания после передачи мсек (можно принимать)
        /// </summary>
        int AfteTime { get; set; }
        /// <summary>
        /// Максимальное кол-во повторов при ошибках передачи-приема
        /// </summary>
        int MaxRepeat { get; set; }

        #endregion
        
        #region Мержды для установки настроек и информации для подключения к системе
        
        /// <summary>
        /// Установка конфигурации интерфейса на ходу, например можно изменить номер порта или скорость обмена
        /// </summary>
        /// <param name="ConfigInfo">Информация</param>
        /// <returns>true - OK; false - ошибка</returns>
        bool SetConfig(object ConfigInfo);
        /// <summary>
        /// Получения конфигурации всех параметров интерфейса
        /// </summary>
        object GetConfig();
        /// <summary>
        /// Делегат для вывода передаваемой телеграммы 
        /// </summary>
        SerialBytes InfoSendBytes { get; set; }
        /// <summary>
        /// Делегат для вывода принимаемой телеграммы
        /// </summary>
        SerialBytes InfoGetBytes { get; set; }
        /// <summary>
        /// Делегат для фиксации конца телеграммы
        /// </summary>
        FindEnd FindE { get; set; }

        #endregion

        #region Работа с интерфейсом

        /// <summary>
        ///  Обеспечить обмен данными с удаленной системой. 
        ///  Передает и принимает телеграммы.
        /// </summary>
        /// <param name="OutBytes">Передаваемый массив байтов</param>
        /// <returns>массив длясылки на полученную телеграмму.
        /// null - Ошибка получения</returns>
        byte[] SendArray(byte[] OutBytes);
        
        /// <summary>
        /// Данные терминала устройства готовы (IBM PC).
        /// </summary>
        bool DTR{ set;}
        /// <summary>
        /// Готов к передаче
        /// </summary>
        bool RTS{set;}
        #endregion

    }
}
