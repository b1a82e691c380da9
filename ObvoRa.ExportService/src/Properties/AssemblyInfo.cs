// log4net reads its settings from the log4net section of ObvoRa.ExportService.exe.config.
[assembly: log4net.Config.XmlConfigurator]
