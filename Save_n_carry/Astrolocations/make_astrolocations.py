#!/usr/bin/env python3
"""Writes the astro postcode tables Astrolocation16.db .. Astrolocation19.db (table Koordinaten, read by
PLZKoordinatenDatenbank.LoadPLZTable) beside this script. See README.md "Astro postcode table"."""
import os
import sqlite3

# Land, PLZ, Breite, Laenge (whole degrees), GMT (half hours), PLZIndex (the device's table index).
ROWS = [
    ("DE", "10", 52, 13, 2, 398),  # Berlin
    ("DE", "20", 53, 10, 2, 408),  # Hamburg
    ("DE", "50", 50, 6, 2, 438),   # Köln
    ("DE", "78", 48, 8, 2, 466),   # Villingen-Schwenningen (OEM default)
    ("DE", "80", 48, 11, 2, 468),  # München
    ("ES", "20", 43, 1, 2, 592),   # San Sebastián (OEM default)
    ("NO", "00", 59, 10, 2, 1298), # Oslo (OEM default)
    ("UK", "B", 52, 1, 0, 1886),   # Birmingham (OEM default)
]

here = os.path.dirname(os.path.abspath(__file__))
for version in (16, 17, 18, 19):
    path = os.path.join(here, f"Astrolocation{version}.db")
    if os.path.exists(path):
        os.remove(path)
    db = sqlite3.connect(path)
    db.execute("CREATE TABLE Koordinaten (Land varchar, PLZ varchar, Breite integer, Laenge integer, GMT float, PLZIndex integer)")
    db.executemany("INSERT INTO Koordinaten VALUES (?, ?, ?, ?, ?, ?)", ROWS)
    db.commit()
    db.close()
