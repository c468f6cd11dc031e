#!/bin/bash
# Run with sudo on a SimPad/LinkBox (classic) before an upgrade over the LAN: lets the service
# user write the upgrade file into /data.
chown vitalsim2 /data
chmod u+rwx /data
