-- The tables and columns that the cursors in src/ name. Dates are stored as text yyyy-MM-dd,
-- the form in which the data store writes them.
CREATE TABLE [IVA] (
  [IvaFecha] DATETIME NOT NULL PRIMARY KEY,
  [IvaTasaBasica] DECIMAL(5,2)
);

CREATE TABLE [FEFactura] (
  [EmpresaId] BIGINT,
  [FECabId] BIGINT,
  [FECabFechaResumen] DATETIME,
  [FECabEstadoFactura] CHAR(2),
  [FEFechaAlta] DATETIME,
  [FEFacturaEsExterna] SMALLINT
);

CREATE TABLE [ResumenPendiente] (
  [EmpresaId] BIGINT NOT NULL,
  [ResumenPendienteFecha] DATETIME NOT NULL,
  [ResumenPendienteGenerar] SMALLINT,
  [ResumenPendienteSecuencia] SMALLINT,
  [ResumenPendienteErrorAlGenerar] VARCHAR(2000),
  PRIMARY KEY ([EmpresaId], [ResumenPendienteFecha])
);

CREATE TABLE [ResumenPendienteHistorico] (
  [EmpresaId] BIGINT,
  [ResumenPendienteFecha] DATETIME,
  [ResumenHisoricoSecuencia] SMALLINT,
  [ResumenHistoricoXML] TEXT,
  [ResumenHistoricoEstado] CHAR(2),
  [ResumenHistoricoEnviadoDgi] SMALLINT,
  [ResumenHistoricoWSError] TEXT,
  [ResumenHistoricoWSRespuesta] TEXT,
  [ResumenHistoricoWSRespuestaCon] TEXT
);

CREATE TABLE [ResumenPendienteHistoricoMotiv] (
  [EmpresaId] BIGINT,
  [ResumenPendienteFecha] DATETIME,
  [ResumenHisoricoSecuencia] SMALLINT
);

CREATE TABLE [Resumen] (
  [EmpresaId] BIGINT,
  [RepFechaResumen] DATETIME,
  [RepSecEnvio] SMALLINT
);

CREATE TABLE [ResumenTipoComp] (
  [EmpresaId] BIGINT,
  [RepFechaResumen] DATETIME,
  [RepSecEnvio] SMALLINT
);

CREATE TABLE [ResumenTipoCompMontos] (
  [EmpresaId] BIGINT,
  [RepFechaResumen] DATETIME,
  [RepSecEnvio] SMALLINT
);

CREATE TABLE [ResumenTipoCompRangoUtil] (
  [EmpresaId] BIGINT,
  [RepFechaResumen] DATETIME,
  [RepSecEnvio] SMALLINT
);

CREATE TABLE [ResumenTipoCompRangoAnul] (
  [EmpresaId] BIGINT,
  [RepFechaResumen] DATETIME,
  [RepSecEnvio] SMALLINT
);
