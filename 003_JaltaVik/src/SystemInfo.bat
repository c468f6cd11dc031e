@echo off
rem Network state written to the log when the wizard looks for the router (NetworkTools.GetSystemInformation).
ipconfig /all
